/*
 * Code-behind for a WPF panel that drives four analyses of the active Rhino document: orientation,
 * curvature, a shadow analysis (the DSPC controls) and an object analysis shown as horizontal bar
 * charts. The constructor copies the named markup elements into public static fields, so other
 * code can read control state without holding this view. Each handler gets the active document's
 * session from SessionRegistry, reads the current check and slider states, passes them to that
 * session's analysis object and then asks for a redraw. Preview toggles only switch displays on or
 * off, while the Aplicar handlers add objects to the document.
 */
using LanriRen;
using LanriRen.AlnoviaCharts;
using LanriRen.AlnoviaControls;
using LynxForRhinoCommon.Commands;
using Rhino;
using Rhino.Commands;
using Rhino.Geometry;
using Rhino.Input;
using Rhino.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace LynxForRhinoCommon.Views
{
    [System.Runtime.InteropServices.Guid("4658A235-B465-F023-C465-5672D465CA56")]
    public partial class LynxForRhinoCommonView : UserControl
    {
        /// <summary>
        /// The constructor fills each of these static fields from a named markup element. Because
        /// they are static, building a second view overwrites them, and from then on every handler
        /// reads the newest view's controls. Before any view is built they are all null.
        /// </summary>
        public static TabItem Analisis_Orientacion_TabItem;
        public static StackPanel Analisis_Orientacion_PanelControles;
        /// <summary>
        /// Alpha and beta pick which orientation result the Aplicar handler bakes. When alpha is
        /// not checked, the vertical set is used.
        /// </summary>
        public static RadioButton Analisis_Orientacion_Tipo_Alpha;
        public static RadioButton Analisis_Orientacion_Tipo_Beta;
        /// <summary>
        /// These are two-thumb range sliders. Handlers read Alnovia_LowerValue and
        /// Alnovia_UpperValue together as one (lower, upper) pair.
        /// </summary>
        public static AlnoviaSlider_2Th_2Tb Analisis_Orientacion_Alpha_Rango;
        public static AlnoviaSlider_2Th_2Tb Analisis_Orientacion_Beta_Rango;
        public static CheckBox Analisis_Orientacion_Comun_Mostrar_Objetos;
        public static CheckBox Analisis_Orientacion_Comun_Mostrar_ColoresFalsosDeMalla;
        public static CheckBox Analisis_Orientacion_Comun_Mostrar_AlambreDeMalla;
        public static CheckBox Analisis_Orientacion_Comun_Mostrar_PuntosAnalizados;
        public static CheckBox Analisis_Orientacion_Comun_MostrarValores;
        /// <summary>
        /// These are two radio pairs, text or dot and black or colored. Together they pick one of
        /// four value displays, and each handler below resolves the pair into a single Enable call.
        /// </summary>
        public static RadioButton Analisis_Orientacion_Comun_MostrarValores_Tipo_Text;
        public static RadioButton Analisis_Orientacion_Comun_MostrarValores_Tipo_Dot;
        public static RadioButton Analisis_Orientacion_Comun_MostrarValores_Color_Negro;
        public static RadioButton Analisis_Orientacion_Comun_MostrarValores_Color_Colores;
        /// <summary>
        /// This single-thumb slider is read through Alnovia_Value and cast to int before it is
        /// stored as a decimal-places count.
        /// </summary>
        public static AlnoviaSlider_1Th Analisis_Orientacion_Comun_ValoresNumeroDecimales;
        public static TabControl Analisis_TabControl;
        public static TabItem Analisis_Curvatura_TabItem;
        public static StackPanel AnalisisCurvatura_PanelControles;
        /// <summary>
        /// This radio pair chooses the Gaussian or the principal branch when curvature results are
        /// baked.
        /// </summary>
        public static RadioButton AnalisisCurvatura_Comun_Tipo_CurvaturaGaussiana;
        public static RadioButton AnalisisCurvatura_Comun_Tipo_CurvaturaPrincipal;
        public static TextBlock AnalisisCurvatura_CurvaturaGaussiana_Leyenda_ValorMinimo;
        public static TextBlock AnalisisCurvatura_CurvaturaGaussiana_Leyenda_ValorMedio;
        public static TextBlock AnalisisCurvatura_CurvaturaGaussiana_Leyenda_ValorMaximo;
        /// <summary>
        /// The Gaussian range slider feeds CurvatureAnalysis.GaussianRange. Its three legend text
        /// blocks sit just above it.
        /// </summary>
        public static AlnoviaSlider_2Th_2Tb AnalisisCurvatura_CurvaturaGaussiana_Rango;
        public static TextBlock AnalisisCurvatura_CurvaturaPrincipal_Leyenda_ValorMinimo;
        public static TextBlock AnalisisCurvatura_CurvaturaPrincipal_Leyenda_ValorMedio;
        public static TextBlock AnalisisCurvatura_CurvaturaPrincipal_Leyenda_ValorMaximo;
        /// <summary>
        /// The principal range slider feeds CurvatureAnalysis.MeanRange, not a field with a
        /// principal name.
        /// </summary>
        public static AlnoviaSlider_2Th_2Tb AnalisisCurvatura_CurvaturaPrincipal_Rango;
        public static CheckBox AnalisisCurvatura_Comun_VisibilidadConducto_Objetos;
        public static CheckBox AnalisisCurvatura_Comun_VisibilidadConducto_ColoresFalsosDeMalla;
        public static CheckBox AnalisisCurvatura_Comun_VisibilidadConducto_AlambreDeMalla;
        public static CheckBox AnalisisCurvatura_Comun_VisibilidadConducto_PuntoColor;
        /// <summary>
        /// The curvature value-display controls mirror the orientation ones: an enable box, text or
        /// dot, and black or colored.
        /// </summary>
        public static CheckBox AnalisisCurvatura_Comun_Conducto_Valores_EstaHabilitado;
        public static RadioButton AnalisisCurvatura_Comun_Conducto_Valores_Tipo_Text;
        public static RadioButton AnalisisCurvatura_Comun_Conducto_Valores_Tipo_Dot;
        public static RadioButton AnalisisCurvatura_Comun_Conducto_Valores_Color_Negro;
        public static RadioButton AnalisisCurvatura_Comun_Conducto_Valores_Color_Color;
        /// <summary>
        /// The value of this rounding slider is truncated to int and becomes
        /// CurvatureAnalysis.DecimalPlaces.
        /// </summary>
        public static AlnoviaSlider_1Th AnalisisCurvatura_Comun_Redondeo;
        public static TabItem Analisis_DSPC_TabItem;
        public static Button Analisis_DSPC_MostrarPuntos_Button;
        public static Button Analisis_DSPC_MostrarObjetos_Button;
        public static CheckBox Analisis_DSPC_RealTime_CheckBox;
        /// <summary>
        /// These two buttons are kept private. The calculate handler reads the low-density button
        /// to decide between the low- and high-density passes.
        /// </summary>
        static RadioButton Analisis_DSPC_BajaDensidad_RadioButton;
        static RadioButton Analisis_DSPC_AltaDensidad_RadioButton;
        public static TabItem Analisis_Objeto_TabItem;
        public static TabControl Analisis_Objeto_TabControl;
        public static TabItem Analisis_Objeto_Expresion_TabItem;
        public static TabItem Analisis_Objeto_Longitud_TabItem;
        public static TabItem Analisis_Objeto_Area_TabItem;
        public static TabItem Analisis_Objeto_Volumen_TabItem;
        public static TabItem Analisis_Objeto_Grado_TabItem;
        public static TabItem Analisis_Objeto_NumeroPuntos_TabItem;
        public static CheckBox Analisis_Objeto_RealTime_CheckBox;
        public static ComboBox Analisis_Objeto_Apariencia_ComboBox;
        public static TextBox Analisis_Objeto_Expresion_Expresion_TextBox;
        public static TextBlock Analisis_Objeto_Expresion_Test_TextBlock;
        /// <summary>
        /// There is one horizontal bar chart per object-analysis tab. Selecting a bar or
        /// double-clicking it goes through SeleccionarBarra or ZoomBarra, and the appearance
        /// handler restyles all six charts.
        /// </summary>
        public static AlnoviaChart_HorizontalBar Analisis_Objeto_Expresion_Diagrama;
        public static AlnoviaChart_HorizontalBar Analisis_Objeto_Longitud_Diagrama;
        public static AlnoviaChart_HorizontalBar Analisis_Objeto_Area_Diagrama;
        public static AlnoviaChart_HorizontalBar Analisis_Objeto_Volumen_Diagrama;
        public static AlnoviaChart_HorizontalBar Analisis_Objeto_Grado_Diagrama;
        public static AlnoviaChart_HorizontalBar Analisis_Objeto_NumeroPuntos_Diagrama;
        /// <summary>
        /// Length, area, volume and point count each have a range slider. Each change passes that
        /// tab's chart and the two bounds to CambiarRango_General.
        /// </summary>
        public static AlnoviaSlider_2Th_2Tb Analisis_Objeto_Longitud_Rango;
        public static AlnoviaSlider_2Th_2Tb Analisis_Objeto_Area_Rango;
        public static AlnoviaSlider_2Th_2Tb Analisis_Objeto_Volumen_Rango;
        public static AlnoviaSlider_2Th_2Tb Analisis_Objeto_NumeroPuntos_Rango;
        public static Grid CONTENEDOR_PRINCIPAL;

        /// <summary>
        /// This returns the DataContext cast to EmptyHolder. The as-cast yields null when no
        /// DataContext is set or it is some other type.
        /// </summary>
        EmptyHolder _viewModel => DataContext as EmptyHolder;

        /// <summary>
        /// The view publishes its controls through the static fields and wires the decimals slider
        /// for the orientation analysis.
        /// </summary>
        public LynxForRhinoCommonView()
        {
            // This must run first. The named elements are created here, and copying them any
            // earlier would publish null into every static field.
            InitializeComponent();
            //
            CONTENEDOR_PRINCIPAL = MainContainerGrid;
            //
            Analisis_TabControl = AnalysisTabControlView;
            Analisis_Objeto_TabItem = ObjectAnalysisTabItemView;
            Analisis_Orientacion_TabItem = OrientationTabItemView;
            Analisis_Curvatura_TabItem = CurvatureTabItemView;
            Analisis_DSPC_TabItem = DspcTabItemView;
            //
            Analisis_Objeto_TabControl = ObjectAnalysisTabControlView;
            Analisis_Objeto_Expresion_TabItem = ObjectExpressionTabItemView;
            Analisis_Objeto_Longitud_TabItem = ObjectLengthTabItemView;
            Analisis_Objeto_Area_TabItem = ObjectAreaTabItemView;
            Analisis_Objeto_Volumen_TabItem = ObjectVolumeTabItemView;
            Analisis_Objeto_Grado_TabItem = ObjectGradeTabItemView;
            Analisis_Objeto_NumeroPuntos_TabItem = ObjectPointCountTabItemView;
            Analisis_Objeto_RealTime_CheckBox = ObjectRealTimeCheckBoxView;
            Analisis_Objeto_Apariencia_ComboBox = ObjectAppearanceComboBoxView;
            Analisis_Objeto_Expresion_Expresion_TextBox = ObjectExpressionTextBoxView;
            Analisis_Objeto_Expresion_Test_TextBlock = ObjectExpressionTestTextBlockView;
            Analisis_Objeto_Expresion_Diagrama = Analisis_Objeto_Expresion_Diagrama_View;
            Analisis_Objeto_Longitud_Diagrama = Analisis_Objeto_Longitud_Diagrama_View;
            Analisis_Objeto_Area_Diagrama = Analisis_Objeto_Area_Diagrama_View;
            Analisis_Objeto_Volumen_Diagrama = Analisis_Objeto_Volumen_Diagrama_View;
            Analisis_Objeto_Grado_Diagrama = Analisis_Objeto_Grado_Diagrama_View;
            Analisis_Objeto_NumeroPuntos_Diagrama = Analisis_Objeto_NumeroPuntos_Diagrama_View;
            Analisis_Objeto_Longitud_Rango = ObjectLengthRangeView;
            Analisis_Objeto_Area_Rango = ObjectAreaRangeView;
            Analisis_Objeto_Volumen_Rango = ObjectVolumeRangeView;
            Analisis_Objeto_NumeroPuntos_Rango = ObjectPointCountRangeView;
            //
            Analisis_Orientacion_TabItem = OrientationTabItemView;
            Analisis_Orientacion_PanelControles = OrientationPanelView;
            Analisis_Orientacion_Tipo_Alpha = Analisis_Orientacion_Tipo_Alpha_View;
            Analisis_Orientacion_Tipo_Beta = Analisis_Orientacion_Tipo_Beta_View;
            Analisis_Orientacion_Alpha_Rango = OrientationAlphaRangeView;
            Analisis_Orientacion_Beta_Rango = OrientationBetaRangeView;
            Analisis_Orientacion_Comun_Mostrar_Objetos = OrientationShowObjectsView;
            Analisis_Orientacion_Comun_Mostrar_ColoresFalsosDeMalla = OrientationShowFalseColorsView;
            Analisis_Orientacion_Comun_Mostrar_AlambreDeMalla = OrientationShowMeshWireView;
            Analisis_Orientacion_Comun_Mostrar_PuntosAnalizados = OrientationShowAnalyzedPointsView;
            Analisis_Orientacion_Comun_MostrarValores = Analisis_Orientacion_Comun_MostrarValores_View;
            Analisis_Orientacion_Comun_MostrarValores_Tipo_Text = OrientationValueTextTypeView;
            Analisis_Orientacion_Comun_MostrarValores_Tipo_Dot = OrientationValueDotTypeView;
            Analisis_Orientacion_Comun_MostrarValores_Color_Negro = OrientationValueBlackColorView;
            Analisis_Orientacion_Comun_MostrarValores_Color_Colores = OrientationValueColorsView;
            Analisis_Orientacion_Comun_ValoresNumeroDecimales = OrientationDecimalsSliderView;
            // This hooks the decimals slider's custom Alnovia_ValueChanged event, so moving it
            // writes the new decimal count to the orientation analysis.
            OrientationDecimalsSliderView.Alnovia_ValueChanged += Analisis_Orientacion_ValoresNumeroDecimales_Changed;
            //
            AnalisisCurvatura_PanelControles = CurvaturePanelView;
            AnalisisCurvatura_Comun_Tipo_CurvaturaGaussiana = AnalisisCurvatura_Comun_Tipo_CurvaturaGaussiana_View;
            AnalisisCurvatura_Comun_Tipo_CurvaturaPrincipal = AnalisisCurvatura_Comun_Tipo_CurvaturaPrincipal_View;
            AnalisisCurvatura_Comun_VisibilidadConducto_Objetos = CurvatureShowObjectsView;
            AnalisisCurvatura_Comun_VisibilidadConducto_ColoresFalsosDeMalla = CurvatureShowFalseColorsView;
            AnalisisCurvatura_Comun_VisibilidadConducto_AlambreDeMalla = CurvatureShowMeshWireView;
            AnalisisCurvatura_Comun_VisibilidadConducto_PuntoColor = CurvatureShowPointColorView;
            AnalisisCurvatura_Comun_Conducto_Valores_EstaHabilitado = AnalisisCurvatura_Comun_ConductoValores_EstaHabilitado_View;
            AnalisisCurvatura_Comun_Conducto_Valores_Tipo_Text = CurvatureValueTextTypeView;
            AnalisisCurvatura_Comun_Conducto_Valores_Tipo_Dot = CurvatureValueDotTypeView;
            AnalisisCurvatura_Comun_Conducto_Valores_Color_Negro = CurvatureValueBlackColorView;
            AnalisisCurvatura_Comun_Conducto_Valores_Color_Color = CurvatureValueColorView;
            AnalisisCurvatura_Comun_Redondeo = CurvatureRoundingSliderView;
            AnalisisCurvatura_CurvaturaGaussiana_Leyenda_ValorMinimo = CurvatureGaussianMinLabelView;
            AnalisisCurvatura_CurvaturaGaussiana_Leyenda_ValorMedio = CurvatureGaussianMidLabelView;
            AnalisisCurvatura_CurvaturaGaussiana_Leyenda_ValorMaximo = CurvatureGaussianMaxLabelView;
            AnalisisCurvatura_CurvaturaGaussiana_Rango = CurvatureGaussianRangeView;
            AnalisisCurvatura_CurvaturaPrincipal_Leyenda_ValorMinimo = CurvaturePrincipalMinLabelView;
            AnalisisCurvatura_CurvaturaPrincipal_Leyenda_ValorMedio = CurvaturePrincipalMidLabelView;
            AnalisisCurvatura_CurvaturaPrincipal_Leyenda_ValorMaximo = CurvaturePrincipalMaxLabelView;
            AnalisisCurvatura_CurvaturaPrincipal_Rango = CurvaturePrincipalRangeView;
            //
            Analisis_DSPC_MostrarPuntos_Button = DspcShowPointsButtonView;
            Analisis_DSPC_MostrarObjetos_Button = DspcShowObjectsButtonView;
            Analisis_DSPC_RealTime_CheckBox = DspcRealTimeCheckBoxView;
            //
            Analisis_DSPC_BajaDensidad_RadioButton = ShadowLowDetailRadioView;
            Analisis_DSPC_AltaDensidad_RadioButton = ShadowHighDetailRadioView;
        }
        /// <summary>
        /// This method is shared by the alpha and beta radio handlers and the two orientation range
        /// handlers. Any of those changes re-sends both ranges and recomputes the analysis, not
        /// just the part that changed. When the session has no orientation analysis, nothing
        /// happens.
        /// </summary>
        void analisisDireccion_Modificar()
        {
            DocumentSession doc = SessionRegistry.GetOrCreateSession(RhinoDoc.ActiveDoc);
            OrientationAnalysis analisisOrientacion = doc.OrientationAnalysis;
            if (analisisOrientacion != null)
            {
                // The alpha slider becomes PrimaryRange and the beta slider becomes
                // SecondaryRange. For example, an alpha slider at 10 and 60 gives PrimaryRange
                // (10, 60), whichever radio is checked.
                analisisOrientacion.PrimaryRange = (Analisis_Orientacion_Alpha_Rango.Alnovia_LowerValue, Analisis_Orientacion_Alpha_Rango.Alnovia_UpperValue);
                analisisOrientacion.SecondaryRange = (Analisis_Orientacion_Beta_Rango.Alnovia_LowerValue, Analisis_Orientacion_Beta_Rango.Alnovia_UpperValue);
                RhinoApp.WriteLine("Lynx4D:: updating Orientation Analysis...");
                // The ranges are assigned before the refresh so that the recompute uses the new
                // bounds. The two console lines bracket the work so the user can tell when it
                // ends.
                analisisOrientacion.RefreshAnalysis();
                // This redraws through the document's view table, not through the analysis's own
                // RedrawViews used by the toggles below.
                doc.Document.Views.Redraw();
                RhinoApp.WriteLine("Lynx4D:: finished");
            }
        }
        /// <summary>
        /// Switching between alpha and beta runs the full update path and recomputes the analysis,
        /// which the display toggles do not.
        /// </summary>
        void Analisis_Orientacion_Tipo_Alpha_Checked(object sender, RoutedEventArgs e)
        {
            analisisDireccion_Modificar();
        }
        void Analisis_Orientacion_Tipo_Beta_Checked(object sender, RoutedEventArgs e)
        {
            analisisDireccion_Modificar();
        }
        /// <summary>
        /// A slider move triggers the full recompute in analisisDireccion_Modificar, so each change
        /// event does the whole refresh.
        /// </summary>
        void Analisis_Orientacion_Alpha_Rango_Changed(object sender, RoutedEventArgs e)
        {
            analisisDireccion_Modificar();
        }
        void Analisis_Orientacion_Beta_Rango_Changed(object sender, RoutedEventArgs e)
        {
            analisisDireccion_Modificar();
        }
        /// <summary>
        /// The show/hide handlers from here on share one shape. They skip when the session has no
        /// orientation analysis, toggle one preview display, then redraw. None of them recomputes
        /// the analysis.
        /// </summary>
        void Analisis_Orientacion_Mostrar_Objetos_Checked(object sender, RoutedEventArgs e)
        {
            OrientationAnalysis analisisOrientacion = SessionRegistry.GetOrCreateSession(RhinoDoc.ActiveDoc).OrientationAnalysis;
            if (analisisOrientacion != null)
            {
                analisisOrientacion.ShowObjects();
                analisisOrientacion.RedrawViews();
            }
        }
        void Analisis_Orientacion_Mostrar_Objetos_Unchecked(object sender, RoutedEventArgs e)
        {
            OrientationAnalysis analisisOrientacion = SessionRegistry.GetOrCreateSession(RhinoDoc.ActiveDoc).OrientationAnalysis;
            if (analisisOrientacion != null)
            {
                analisisOrientacion.HideObjects();
                analisisOrientacion.RedrawViews();
            }
        }
        /// <summary>
        /// This toggles the false-color mesh preview. The Checked and Unchecked pair keeps the
        /// preview in step with the box.
        /// </summary>
        void Analisis_Orientacion_Mostrar_ColoresFalsos_Checked(object sender, RoutedEventArgs e)
        {
            OrientationAnalysis analisisOrientacion = SessionRegistry.GetOrCreateSession(RhinoDoc.ActiveDoc).OrientationAnalysis;
            if (analisisOrientacion != null)
            {
                analisisOrientacion.EnableFalseColorConduit();
                analisisOrientacion.RedrawViews();
            }
        }
        void Analisis_Orientacion_Mostrar_ColoresFalsos_Unchecked(object sender, RoutedEventArgs e)
        {
            OrientationAnalysis analisisOrientacion = SessionRegistry.GetOrCreateSession(RhinoDoc.ActiveDoc).OrientationAnalysis;
            if (analisisOrientacion != null)
            {
                analisisOrientacion.DisableFalseColorConduit();
                analisisOrientacion.RedrawViews();
            }
        }
        /// <summary>
        /// This toggles the mesh wire preview. The pair of handlers mirror each other, as above.
        /// </summary>
        void Analisis_Orientacion_Mostrar_AlambreDeMalla_Checked(object sender, RoutedEventArgs e)
        {
            OrientationAnalysis analisisOrientacion = SessionRegistry.GetOrCreateSession(RhinoDoc.ActiveDoc).OrientationAnalysis;
            if (analisisOrientacion != null)
            {
                analisisOrientacion.EnableMeshWireConduit();
                analisisOrientacion.RedrawViews();
            }
        }
        void Analisis_Orientacion_Mostrar_AlambreDeMalla_Unchecked(object sender, RoutedEventArgs e)
        {
            OrientationAnalysis analisisOrientacion = SessionRegistry.GetOrCreateSession(RhinoDoc.ActiveDoc).OrientationAnalysis;
            if (analisisOrientacion != null)
            {
                analisisOrientacion.DisableMeshWireConduit();
                analisisOrientacion.RedrawViews();
            }
        }
        /// <summary>
        /// This toggles the preview of the analyzed points.
        /// </summary>
        void Analisis_Orientacion_Mostrar_PuntosAnalizados_Checked(object sender, RoutedEventArgs e)
        {
            OrientationAnalysis analisisOrientacion = SessionRegistry.GetOrCreateSession(RhinoDoc.ActiveDoc).OrientationAnalysis;
            if (analisisOrientacion != null)
            {
                analisisOrientacion.EnablePointConduit();
                analisisOrientacion.RedrawViews();
            }
        }
        void Analisis_Orientacion_Mostrar_PuntosAnalizados_Unchecked(object sender, RoutedEventArgs e)
        {
            OrientationAnalysis analisisOrientacion = SessionRegistry.GetOrCreateSession(RhinoDoc.ActiveDoc).OrientationAnalysis;
            if (analisisOrientacion != null)
            {
                analisisOrientacion.DisablePointConduit();
                analisisOrientacion.RedrawViews();
            }
        }
        /// <summary>
        /// Two radio pairs choose one of four displays. Text with black calls
        /// EnableValueTextConduit, text with colored calls EnableColoredTextConduit, dot with black
        /// calls EnableDotConduit, and dot with colored calls EnableColoredDotConduit.
        /// </summary>
        void Analisis_Orientacion_MostrarValores_Checked(object sender, RoutedEventArgs e)
        {
            OrientationAnalysis analisisOrientacion = SessionRegistry.GetOrCreateSession(RhinoDoc.ActiveDoc).OrientationAnalysis;
            if (analisisOrientacion != null)
            {
                // `IsChecked == true` treats a null (indeterminate) state as false, so an unset
                // text radio falls through to the dot branch.
                if (Analisis_Orientacion_Comun_MostrarValores_Tipo_Text.IsChecked == true)
                {
                    if (Analisis_Orientacion_Comun_MostrarValores_Color_Negro.IsChecked == true)
                    {
                        analisisOrientacion.EnableValueTextConduit();
                    }
                    else
                    {
                        analisisOrientacion.EnableColoredTextConduit();
                    }
                }
                else
                {
                    if (Analisis_Orientacion_Comun_MostrarValores_Color_Negro.IsChecked == true)
                    {
                        analisisOrientacion.EnableDotConduit();
                    }
                    else
                    {
                        analisisOrientacion.EnableColoredDotConduit();
                    }
                }
                analisisOrientacion.RedrawViews();

            }
        }
        /// <summary>
        /// A single call turns off whichever of the four value displays is active, so this handler
        /// does not need to read the radio pairs.
        /// </summary>
        void Analisis_Orientacion_MostrarValores_Unchecked(object sender, RoutedEventArgs e)
        {
            OrientationAnalysis analisisOrientacion = SessionRegistry.GetOrCreateSession(RhinoDoc.ActiveDoc).OrientationAnalysis;
            if (analisisOrientacion != null)
            {
                analisisOrientacion.DisableValueConduits();
                analisisOrientacion.RedrawViews();
            }
        }
        /// <summary>
        /// The radio handlers re-apply a display only while the show-values box is checked. While
        /// it is off, the choice lives in the radio state alone and the Checked handler above picks
        /// it up later.
        /// </summary>
        void Analisis_Orientacion_Valores_Tipo_Text_Checked(object sender, RoutedEventArgs e)
        {
            OrientationAnalysis analisisOrientacion = SessionRegistry.GetOrCreateSession(RhinoDoc.ActiveDoc).OrientationAnalysis;
            if (analisisOrientacion != null)
            {
                if (Analisis_Orientacion_Comun_MostrarValores.IsChecked == true)
                {
                    if (Analisis_Orientacion_Comun_MostrarValores_Color_Negro.IsChecked == true)
                    {
                        analisisOrientacion.EnableValueTextConduit();
                    }
                    else
                    {
                        analisisOrientacion.EnableColoredTextConduit();
                    }
                    analisisOrientacion.RedrawViews();
                }

            }
        }
        /// <summary>
        /// Choosing dot while values are shown switches to the black or colored dot display,
        /// depending on the color radio.
        /// </summary>
        void Analisis_Orientacion_Valores_Tipo_Dot_Checked(object sender, RoutedEventArgs e)
        {
            OrientationAnalysis analisisOrientacion = SessionRegistry.GetOrCreateSession(RhinoDoc.ActiveDoc).OrientationAnalysis;
            if (analisisOrientacion != null)
            {
                if (Analisis_Orientacion_Comun_MostrarValores.IsChecked == true)
                {
                    if (Analisis_Orientacion_Comun_MostrarValores_Color_Negro.IsChecked == true)
                    {
                        analisisOrientacion.EnableDotConduit();
                    }
                    else
                    {
                        analisisOrientacion.EnableColoredDotConduit();
                    }
                    analisisOrientacion.RedrawViews();
                }

            }
        }
        /// <summary>
        /// The color radios do the same from the other axis. For example, black with dot checked
        /// calls EnableDotConduit.
        /// </summary>
        void Analisis_Orientacion_Valores_Color_Negro_Checked(object sender, RoutedEventArgs e)
        {
            OrientationAnalysis analisisOrientacion = SessionRegistry.GetOrCreateSession(RhinoDoc.ActiveDoc).OrientationAnalysis;
            if (analisisOrientacion != null)
            {
                if (Analisis_Orientacion_Comun_MostrarValores.IsChecked == true)
                {
                    if (Analisis_Orientacion_Comun_MostrarValores_Tipo_Text.IsChecked == true)
                    {
                        analisisOrientacion.EnableValueTextConduit();
                    }
                    else
                    {
                        analisisOrientacion.EnableDotConduit();
                    }
                    analisisOrientacion.RedrawViews();
                }

            }
        }
        /// <summary>
        /// Colored with text checked calls EnableColoredTextConduit, and colored with dot checked
        /// calls EnableColoredDotConduit.
        /// </summary>
        void Analisis_Orientacion_Valores_Color_Colores_Checked(object sender, RoutedEventArgs e)
        {
            OrientationAnalysis analisisOrientacion = SessionRegistry.GetOrCreateSession(RhinoDoc.ActiveDoc).OrientationAnalysis;
            if (analisisOrientacion != null)
            {
                if (Analisis_Orientacion_Comun_MostrarValores.IsChecked == true)
                {
                    if (Analisis_Orientacion_Comun_MostrarValores_Tipo_Text.IsChecked == true)
                    {
                        analisisOrientacion.EnableColoredTextConduit();
                    }
                    else
                    {
                        analisisOrientacion.EnableColoredDotConduit();
                    }
                    analisisOrientacion.RedrawViews();
                }

            }


        }
        /// <summary>
        /// Unlike the curvature rounding handler, this stores the count without redrawing. The new
        /// value shows only when something else draws or bakes.
        /// </summary>
        void Analisis_Orientacion_ValoresNumeroDecimales_Changed(object sender, RoutedEventArgs e)
        {
            OrientationAnalysis analisisOrientacion = SessionRegistry.GetOrCreateSession(RhinoDoc.ActiveDoc).OrientationAnalysis;
            if (analisisOrientacion != null)
            {
                // Truncated to an int like the curvature rounding slider; only the baked dots use it.
                analisisOrientacion.DecimalPlaces = (int)Analisis_Orientacion_Comun_ValoresNumeroDecimales.Alnovia_Value;
            }
        }
        /// <summary>
        /// The preview handlers only switch displays, but this one adds objects to the document for
        /// each display that is currently on. It uses the horizontal set of methods when alpha is
        /// checked and the vertical set otherwise.
        /// </summary>
        void Analisis_Orientacion_Aplicar_Click(object sender, RoutedEventArgs e)
        {
            OrientationAnalysis analisisOrientacion = SessionRegistry.GetOrCreateSession(RhinoDoc.ActiveDoc).OrientationAnalysis;
            if (analisisOrientacion != null)
            {
                // The states are read once up front, so each branch below sees the same snapshot
                // of the controls.
                bool? alpha = Analisis_Orientacion_Tipo_Alpha.IsChecked;
                //
                bool? alambreMalla = Analisis_Orientacion_Comun_Mostrar_AlambreDeMalla.IsChecked;
                bool? coloresFalsos = Analisis_Orientacion_Comun_Mostrar_ColoresFalsosDeMalla.IsChecked;
                bool? mostrarValores = Analisis_Orientacion_Comun_MostrarValores.IsChecked;
                bool? mostrarValoresDot = Analisis_Orientacion_Comun_MostrarValores_Tipo_Dot.IsChecked;
                bool? mostrarValoresColoresNegro = Analisis_Orientacion_Comun_MostrarValores_Color_Negro.IsChecked;
                bool? PuntosAnalizados = Analisis_Orientacion_Comun_Mostrar_PuntosAnalizados.IsChecked;
                // The mesh wires are added before, and independently of, the alpha/beta choice.
                if (alambreMalla == true)
                {
                    analisisOrientacion.AddMeshesToDocument();
                }
                // When alpha is false or null, the vertical branch runs.
                if (alpha == true)
                {
                    if (coloresFalsos == true)
                    {
                        analisisOrientacion.AddHorizontalFalseColorMeshes();
                    }
                    // Only the black-versus-colored radio picks the method here. Both branches add
                    // text dots whether the text or the dot radio is checked.
                    if (mostrarValores == true)
                    {
                        if (mostrarValoresColoresNegro == true)
                        {
                            analisisOrientacion.AddHorizontalTextDots();
                        }
                        else
                        {
                            analisisOrientacion.AddHorizontalColoredTextDots();
                        }
                    }
                    // The point clouds are added only when the analyzed-points box is checked. The
                    // same holds in the vertical branch.
                    if (PuntosAnalizados == true)
                    {
                        analisisOrientacion.AddHorizontalPointClouds();
                    }
                }
                else
                {
                    if (coloresFalsos == true)
                    {
                        analisisOrientacion.AddVerticalFalseColorMeshes();
                    }
                    if (mostrarValores == true)
                    {
                        if (mostrarValoresColoresNegro == true)
                        {
                            analisisOrientacion.AddVerticalTextDots();
                        }
                        else
                        {
                            analisisOrientacion.AddVerticalColoredTextDots();
                        }
                    }
                    if (PuntosAnalizados == true)
                    {
                        analisisOrientacion.AddVerticalPointClouds();
                    }
                }
                // A single redraw after all additions shows the new document objects together.
                analisisOrientacion.RedrawViews();
            }
        }
        /// <summary>
        /// Switching the curvature type changes no analysis state here. It only asks the curvature
        /// analysis to redraw.
        /// </summary>
        void AnalisisCurvatura_Tipo_Gaussiana_Checked(object sender, RoutedEventArgs e)
        {
            CurvatureAnalysis analisisCurvatura = SessionRegistry.GetOrCreateSession(RhinoDoc.ActiveDoc).CurvatureAnalysis;
            if (analisisCurvatura != null)
            { analisisCurvatura.RedrawView(); }
        }
        void AnalisisCurvatura_Tipo_Principal_Checked(object sender, RoutedEventArgs e)
        {
            CurvatureAnalysis analisisCurvatura = SessionRegistry.GetOrCreateSession(RhinoDoc.ActiveDoc).CurvatureAnalysis;
            if (analisisCurvatura != null)
            { analisisCurvatura.RedrawView(); }
        }
        /// <summary>
        /// Both ranges are written from their sliders, but only the Gaussian filter is reset. For
        /// example, a Gaussian slider at -0.5 and 0.5 gives GaussianRange (-0.5, 0.5), while
        /// MeanRange is re-sent unchanged.
        /// </summary>
        void AnalisisCurvatura_Gaussiana_Rango_Changed(object sender, RoutedEventArgs e)
        {
            CurvatureAnalysis analisisCurvatura = SessionRegistry.GetOrCreateSession(RhinoDoc.ActiveDoc).CurvatureAnalysis;
            if (analisisCurvatura != null)
            {
                analisisCurvatura.GaussianRange = (AnalisisCurvatura_CurvaturaGaussiana_Rango.Alnovia_LowerValue, AnalisisCurvatura_CurvaturaGaussiana_Rango.Alnovia_UpperValue);
                analisisCurvatura.MeanRange = (AnalisisCurvatura_CurvaturaPrincipal_Rango.Alnovia_LowerValue, AnalisisCurvatura_CurvaturaPrincipal_Rango.Alnovia_UpperValue);
                RhinoApp.WriteLine("Lynx4D:: updating Gaussian Curvature...");
                analisisCurvatura.ResetGaussianFilter();
                analisisCurvatura.RedrawView();
                RhinoApp.WriteLine("Lynx4D:: finished");
            }
        }
        /// <summary>
        /// The principal slider feeds MeanRange, and only the mean filter is reset afterwards. The
        /// console lines mark the start and end of the update.
        /// </summary>
        void AnalisisCurvatura_Principal_Rango_Changed(object sender, RoutedEventArgs e)
        {
            CurvatureAnalysis analisisCurvatura = SessionRegistry.GetOrCreateSession(RhinoDoc.ActiveDoc).CurvatureAnalysis;
            if (analisisCurvatura != null)
            {
                analisisCurvatura.GaussianRange = (AnalisisCurvatura_CurvaturaGaussiana_Rango.Alnovia_LowerValue, AnalisisCurvatura_CurvaturaGaussiana_Rango.Alnovia_UpperValue);
                analisisCurvatura.MeanRange = (AnalisisCurvatura_CurvaturaPrincipal_Rango.Alnovia_LowerValue, AnalisisCurvatura_CurvaturaPrincipal_Rango.Alnovia_UpperValue);
                RhinoApp.WriteLine("Lynx4D:: updating Main Curvature...");
                analisisCurvatura.ResetMeanFilter();
                analisisCurvatura.RedrawView();
                RhinoApp.WriteLine("Lynx4D:: finished");
            }
        }
        /// <summary>
        /// The curvature toggles follow one pattern. They skip when the session has no curvature
        /// analysis, switch one preview display, then call RedrawView. None of them recomputes.
        /// </summary>
        void AnalisisCurvatura_Mostrar_Objetos_Checked(object sender, RoutedEventArgs e)
        {
            CurvatureAnalysis analisisCurvatura = SessionRegistry.GetOrCreateSession(RhinoDoc.ActiveDoc).CurvatureAnalysis;
            if (analisisCurvatura != null)
            { analisisCurvatura.ShowSelectedObjects(); analisisCurvatura.RedrawView(); }
        }
        void AnalisisCurvatura_Mostrar_Objetos_Unchecked(object sender, RoutedEventArgs e)
        {
            CurvatureAnalysis analisisCurvatura = SessionRegistry.GetOrCreateSession(RhinoDoc.ActiveDoc).CurvatureAnalysis;
            if (analisisCurvatura != null)
            { analisisCurvatura.HideSelectedObjects(); analisisCurvatura.RedrawView(); }
        }
        /// <summary>
        /// This switches the false-color mesh preview of the curvature analysis.
        /// </summary>
        void AnalisisCurvatura_Mostrar_ColoresFalsos_Checked(object sender, RoutedEventArgs e)
        {
            CurvatureAnalysis analisisCurvatura = SessionRegistry.GetOrCreateSession(RhinoDoc.ActiveDoc).CurvatureAnalysis;
            if (analisisCurvatura != null)
            { analisisCurvatura.EnableFalseColorMesh(); analisisCurvatura.RedrawView(); }
        }
        void AnalisisCurvatura_Mostrar_ColoresFalsos_Unchecked(object sender, RoutedEventArgs e)
        {
            CurvatureAnalysis analisisCurvatura = SessionRegistry.GetOrCreateSession(RhinoDoc.ActiveDoc).CurvatureAnalysis;
            if (analisisCurvatura != null)
            { analisisCurvatura.DisableFalseColorMesh(); analisisCurvatura.RedrawView(); }
        }
        /// <summary>
        /// This switches the wire preview of the curvature meshes.
        /// </summary>
        void AnalisisCurvatura_Mostrar_AlambreDeMalla_Checked(object sender, RoutedEventArgs e)
        {
            CurvatureAnalysis analisisCurvatura = SessionRegistry.GetOrCreateSession(RhinoDoc.ActiveDoc).CurvatureAnalysis;
            if (analisisCurvatura != null)
            { analisisCurvatura.EnableWires(); analisisCurvatura.RedrawView(); }
        }
        void AnalisisCurvatura_Mostrar_AlambreDeMalla_Unchecked(object sender, RoutedEventArgs e)
        {
            CurvatureAnalysis analisisCurvatura = SessionRegistry.GetOrCreateSession(RhinoDoc.ActiveDoc).CurvatureAnalysis;
            if (analisisCurvatura != null)
            { analisisCurvatura.DisableWires(); analisisCurvatura.RedrawView(); }
        }
        /// <summary>
        /// This switches the colored-point preview.
        /// </summary>
        void AnalisisCurvatura_Mostrar_PuntoColor_Checked(object sender, RoutedEventArgs e)
        {
            CurvatureAnalysis analisisCurvatura = SessionRegistry.GetOrCreateSession(RhinoDoc.ActiveDoc).CurvatureAnalysis;
            if (analisisCurvatura != null)
            { analisisCurvatura.EnablePoints(); analisisCurvatura.RedrawView(); }
        }
        void AnalisisCurvatura_Mostrar_PuntoColor_Unchecked(object sender, RoutedEventArgs e)
        {
            CurvatureAnalysis analisisCurvatura = SessionRegistry.GetOrCreateSession(RhinoDoc.ActiveDoc).CurvatureAnalysis;
            if (analisisCurvatura != null)
            { analisisCurvatura.DisablePoints(); analisisCurvatura.RedrawView(); }
        }
        /// <summary>
        /// This is the same four-way choice as the orientation values, mapped to different names.
        /// Text with black calls ShowBlackValues, text with colored calls ShowColoredValues, dot
        /// with black calls ShowBlackDots, and dot with colored calls ShowColoredDots.
        /// </summary>
        void AnalisisCurvatura_Comun_ConductoValores_EstaHabilitado_View_Checked(object sender, RoutedEventArgs e)
        {
            CurvatureAnalysis analisisCurvatura = SessionRegistry.GetOrCreateSession(RhinoDoc.ActiveDoc).CurvatureAnalysis;
            if (analisisCurvatura != null)
            {
                if (AnalisisCurvatura_Comun_Conducto_Valores_Tipo_Text.IsChecked == true)
                {
                    if (AnalisisCurvatura_Comun_Conducto_Valores_Color_Negro.IsChecked == true)
                    {
                        analisisCurvatura.ShowBlackValues();
                    }
                    else
                    {
                        analisisCurvatura.ShowColoredValues();
                    }
                }
                else
                {
                    if (AnalisisCurvatura_Comun_Conducto_Valores_Color_Negro.IsChecked == true)
                    {
                        analisisCurvatura.ShowBlackDots();
                    }
                    else
                    {
                        analisisCurvatura.ShowColoredDots();
                    }
                }
                analisisCurvatura.RedrawView();
            }
        }
        /// <summary>
        /// One call hides every value display, so the radio pairs need not be read.
        /// </summary>
        void AnalisisCurvatura_Comun_ConductoValores_EstaHabilitado_View_Unchecked(object sender, RoutedEventArgs e)
        {
            CurvatureAnalysis analisisCurvatura = SessionRegistry.GetOrCreateSession(RhinoDoc.ActiveDoc).CurvatureAnalysis;
            if (analisisCurvatura != null)
            { analisisCurvatura.HideValueDisplays(); analisisCurvatura.RedrawView(); }
        }
        /// <summary>
        /// The radio handlers act only while the enable box is checked. Otherwise the choice waits
        /// in the radio state for the Checked handler above.
        /// </summary>
        void AnalisisCurvatura_Valores_Tipo_Text_Checked(object sender, RoutedEventArgs e)
        {
            CurvatureAnalysis analisisCurvatura = SessionRegistry.GetOrCreateSession(RhinoDoc.ActiveDoc).CurvatureAnalysis;
            if (analisisCurvatura != null)
            {

                if (AnalisisCurvatura_Comun_Conducto_Valores_EstaHabilitado.IsChecked == true)
                {
                    if (AnalisisCurvatura_Comun_Conducto_Valores_Color_Negro.IsChecked == true)
                    {
                        analisisCurvatura.ShowBlackValues();
                    }
                    else
                    {
                        analisisCurvatura.ShowColoredValues();
                    }
                    analisisCurvatura.RedrawView();
                }
            }
        }
        void AnalisisCurvatura_Valores_Tipo_Dot_Checked(object sender, RoutedEventArgs e)
        {
            CurvatureAnalysis analisisCurvatura = SessionRegistry.GetOrCreateSession(RhinoDoc.ActiveDoc).CurvatureAnalysis;
            if (analisisCurvatura != null)
            {

                if (AnalisisCurvatura_Comun_Conducto_Valores_EstaHabilitado.IsChecked == true)
                {
                    if (AnalisisCurvatura_Comun_Conducto_Valores_Color_Negro.IsChecked == true)
                    {
                        analisisCurvatura.ShowBlackDots();
                    }
                    else
                    {
                        analisisCurvatura.ShowColoredDots();
                    }
                    analisisCurvatura.RedrawView();
                }
            }
        }
        /// <summary>
        /// Black with text checked calls ShowBlackValues, and black with dot checked calls
        /// ShowBlackDots.
        /// </summary>
        void AnalisisCurvatura_Valores_Color_Negro_Checked(object sender, RoutedEventArgs e)
        {
            CurvatureAnalysis analisisCurvatura = SessionRegistry.GetOrCreateSession(RhinoDoc.ActiveDoc).CurvatureAnalysis;
            if (analisisCurvatura != null)
            {

                if (AnalisisCurvatura_Comun_Conducto_Valores_EstaHabilitado.IsChecked == true)
                {
                    if (AnalisisCurvatura_Comun_Conducto_Valores_Tipo_Text.IsChecked == true)
                    {
                        analisisCurvatura.ShowBlackValues();
                    }
                    else
                    {
                        analisisCurvatura.ShowBlackDots();
                    }
                    analisisCurvatura.RedrawView();
                }
            }
        }
        /// <summary>
        /// Colored with text checked calls ShowColoredValues, and colored with dot checked calls
        /// ShowColoredDots.
        /// </summary>
        void AnalisisCurvatura_Valores_Color_Color_Checked(object sender, RoutedEventArgs e)
        {
            CurvatureAnalysis analisisCurvatura = SessionRegistry.GetOrCreateSession(RhinoDoc.ActiveDoc).CurvatureAnalysis;
            if (analisisCurvatura != null)
            {

                if (AnalisisCurvatura_Comun_Conducto_Valores_EstaHabilitado.IsChecked == true)
                {
                    if (AnalisisCurvatura_Comun_Conducto_Valores_Tipo_Text.IsChecked == true)
                    {
                        analisisCurvatura.ShowColoredValues();
                    }
                    else
                    {
                        analisisCurvatura.ShowColoredDots();
                    }
                    analisisCurvatura.RedrawView();
                }
            }
        }
        void AnalisisCurvatura_Redondeo_Changed(object sender, RoutedEventArgs e) //Redondeo
        {
            CurvatureAnalysis analisisCurvatura = SessionRegistry.GetOrCreateSession(RhinoDoc.ActiveDoc).CurvatureAnalysis;
            if (analisisCurvatura != null)
            {

                // If the slider reports a fraction, the int cast truncates toward zero, so 2.7
                // becomes 2. A redraw follows so the new rounding shows at once.
                analisisCurvatura.DecimalPlaces = (int)AnalisisCurvatura_Comun_Redondeo.Alnovia_Value;
                analisisCurvatura.RedrawView();
            }
        }
        /// <summary>
        /// This bakes curvature results into the document. The Gaussian methods are used when the
        /// Gaussian radio is checked, and the mean methods otherwise, including when it is null.
        /// </summary>
        void AnalisisCurvatura_Aplicar_Click(object sender, RoutedEventArgs e)
        {
            CurvatureAnalysis analisisCurvatura = SessionRegistry.GetOrCreateSession(RhinoDoc.ActiveDoc).CurvatureAnalysis;
            if (analisisCurvatura != null)
            {
                bool? gaussian = AnalisisCurvatura_Comun_Tipo_CurvaturaGaussiana.IsChecked;
                //
                bool? alambreMalla = AnalisisCurvatura_Comun_VisibilidadConducto_AlambreDeMalla.IsChecked;
                bool? coloresFalsos = AnalisisCurvatura_Comun_VisibilidadConducto_ColoresFalsosDeMalla.IsChecked;
                bool? mostrarValores = AnalisisCurvatura_Comun_Conducto_Valores_EstaHabilitado.IsChecked;
                bool? mostrarValoresDot = AnalisisCurvatura_Comun_Conducto_Valores_Tipo_Dot.IsChecked;
                bool? mostrarValoresColoresNegro = AnalisisCurvatura_Comun_Conducto_Valores_Color_Negro.IsChecked;
                bool? PuntosAnalizados = AnalisisCurvatura_Comun_VisibilidadConducto_PuntoColor.IsChecked;
                // The base meshes are added whatever curvature type is chosen.
                if (alambreMalla == true)
                {
                    analisisCurvatura.AddBaseMeshes();
                }
                if (gaussian == true)
                {
                    if (coloresFalsos == true)
                    {
                        analisisCurvatura.AddGaussianFalseColorMeshes();
                    }
                    // As with orientation, only the black-versus-colored radio picks the text-dot
                    // method. The text/dot radio does not change what is added.
                    if (mostrarValores == true)
                    {
                        if (mostrarValoresColoresNegro == true)
                        {
                            analisisCurvatura.AddGaussianTextDots();
                        }
                        else
                        {
                            analisisCurvatura.AddGaussianColoredTextDots();
                        }
                    }
                    if (PuntosAnalizados == true)
                    {
                        analisisCurvatura.AddGaussianPointClouds();
                    }
                }
                else
                {
                    if (coloresFalsos == true)
                    {
                        analisisCurvatura.AddMeanFalseColorMeshes();
                    }
                    if (mostrarValores == true)
                    {
                        if (mostrarValoresColoresNegro == true)
                        {
                            analisisCurvatura.AddMeanTextDots();
                        }
                        else
                        {
                            analisisCurvatura.AddMeanColoredTextDots();
                        }
                    }
                    if (PuntosAnalizados == true)
                    {
                        analisisCurvatura.AddMeanPointClouds();
                    }
                }
                // One redraw follows all the additions.
                analisisCurvatura.RedrawView();
            }
        }
        /// <summary>
        /// The shadow handlers run only when Startup.Initialize returns true, and they first cancel
        /// any command in progress. Any exception is caught and reported as a one-line console
        /// message without details.
        /// </summary>
        void Analisis_DSPC_SeleccionarPuntos_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (Startup.Initialize())
                {
                    // In a Rhino macro, a leading "!" cancels the command in progress before
                    // running the named one.
                    RhinoApp.RunScript("!_lyCancel", false);
                    DocumentSession lynx = SessionRegistry.GetOrCreateSession(RhinoDoc.ActiveDoc);
                    // The user must pick between 1 and 5 point objects.
                    List<TrackedObject> seleccion = TrackedObject.SelectObjects(
                        Rhino.DocObjects.ObjectType.Point,
                        "Lynx4D:: Select points for analysis (Max: 5 points)", 1, 5);
                    // An empty result leaves the previous selection in place. A non-empty one
                    // replaces SelectedPoints outright.
                    if (seleccion.Count > 0)
                    {
                        lynx.ShadowAnalysis.SelectedPoints = seleccion;
                        // The interactive pick leaves objects selected in the document, so they
                        // are cleared and the views redrawn.
                        lynx.Document.Objects.UnselectAll(true);
                        lynx.Document.Views.Redraw();
                    }
                }
            }
            catch
            {
                // Exception details are dropped. Only this fixed message reaches the command line.
                RhinoApp.WriteLine("Lynx4D:: Error in SelectPoint command");
            }
        }
        /// <summary>
        /// This shows the point overlay of the shadow analysis without changing the selection.
        /// </summary>
        void Analisis_DSPC_MostrarPuntos_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (Startup.Initialize())
                {
                    RhinoApp.RunScript("!_lyCancel", false);
                    SessionRegistry.GetOrCreateSession(RhinoDoc.ActiveDoc).ShadowAnalysis.ShowPointOverlay();
                }
            }
            catch { RhinoApp.WriteLine("Lynx4D:: Error in ShowPoints command"); }
        }
        /// <summary>
        /// This replaces the analyzed object set with a new pick. An empty pick keeps the old set.
        /// </summary>
        void Analisis_DSPC_SeleccionarObjetos_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (Startup.Initialize())
                {
                    RhinoApp.RunScript("!_lyCancel", false);
                    DocumentSession oDoc = SessionRegistry.GetOrCreateSession(RhinoDoc.ActiveDoc);
                    // Points, point sets, breps and block instances are accepted, from 0 up to
                    // 1,000,000,000 objects.
                    List<TrackedObject> seleccion = TrackedObject.SelectObjects(
                        Rhino.DocObjects.ObjectType.Point |
                        Rhino.DocObjects.ObjectType.PointSet |
                        Rhino.DocObjects.ObjectType.Brep |
                        Rhino.DocObjects.ObjectType.InstanceReference,
                        "Lynx4D:: Select objects for analysis." +
                        "Type: " +
                        "Surface, Polysurface, Extrusion, Block, Point, PointCloud", 0, 1000000000);
                    if (seleccion.Count > 0)
                    {
                        oDoc.ShadowAnalysis.SelectedObjects = seleccion;
                        oDoc.Document.Objects.UnselectAll(true);
                        oDoc.Document.Views.Redraw();
                    }
                }
            }
            catch { RhinoApp.WriteLine("Lynx4D:: Error in SelectObjects command"); }
        }
        /// <summary>
        /// This merges the new pick into the existing set through TrackedObject.Union instead of
        /// replacing it.
        /// </summary>
        void Analisis_DSPC_AgregarObjetos_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (Startup.Initialize())
                {
                    RhinoApp.RunScript("!_lyCancel", false);
                    DocumentSession oDoc = SessionRegistry.GetOrCreateSession(RhinoDoc.ActiveDoc);
                    List<TrackedObject> seleccion = TrackedObject.SelectObjects(
                        Rhino.DocObjects.ObjectType.Point |
                        Rhino.DocObjects.ObjectType.PointSet |
                        Rhino.DocObjects.ObjectType.Brep |
                        Rhino.DocObjects.ObjectType.InstanceReference,
                        "Lynx4D::Add objects for analysis." +
                        "Type: Surface, Polysurface, Extrusion, Block, Point, PointCloud", 0, 1000000000);
                    // Nothing changes when the user picks nothing.
                    if (seleccion.Count > 0)
                    {
                        oDoc.ShadowAnalysis.SelectedObjects = TrackedObject.Union(oDoc.ShadowAnalysis.SelectedObjects, seleccion);
                        oDoc.Document.Objects.UnselectAll(true);
                        oDoc.Document.Views.Redraw();
                    }
                }
            }
            catch { RhinoApp.WriteLine("Lynx4D:: Error in AddObjects command"); }
        }
        /// <summary>
        /// This removes the picked objects from the set through TrackedObject.Difference.
        /// </summary>
        void Analisis_DSPC_QuitarObjetos_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (Startup.Initialize())
                {
                    RhinoApp.RunScript("!_lyCancel", false);
                    DocumentSession oDoc = SessionRegistry.GetOrCreateSession(RhinoDoc.ActiveDoc);
                    List<TrackedObject> seleccion = TrackedObject.SelectObjects(
                        Rhino.DocObjects.ObjectType.Point |
                        Rhino.DocObjects.ObjectType.PointSet |
                        Rhino.DocObjects.ObjectType.Brep |
                        Rhino.DocObjects.ObjectType.InstanceReference,
                        "Lynx4D:: Remove objects for analysis." +
                        "Type: Surface, Polysurface, Extrusion, Block, Point, PointCloud", 0, 1000000000);
                    // Both the new pick and the current set must be non-empty. Otherwise the set
                    // and the document selection are left as they are.
                    if (seleccion.Count > 0 && oDoc.ShadowAnalysis.SelectedObjects.Count > 0)
                    {
                        oDoc.ShadowAnalysis.SelectedObjects = TrackedObject.Difference(oDoc.ShadowAnalysis.SelectedObjects, seleccion);
                        oDoc.Document.Objects.UnselectAll(true);
                        oDoc.Document.Views.Redraw();
                    }
                }
            }
            catch { RhinoApp.WriteLine("Lynx4D:: Error in RemoveObjects command"); }
        }
        /// <summary>
        /// This shows the geometry overlay of the shadow analysis.
        /// </summary>
        void Analisis_DSPC_MostrarObjetos_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (Startup.Initialize())
                {
                    RhinoApp.RunScript("!_lyCancel", false);
                    SessionRegistry.GetOrCreateSession(RhinoDoc.ActiveDoc).ShadowAnalysis.ShowGeometryOverlay();
                }
            }
            catch { RhinoApp.WriteLine("Lynx4D:: Error in ShowObjects command"); }
        }
        /// <summary>
        /// Before turning on live shadow analysis, the session deactivates every analysis except
        /// the AnalysisController type.
        /// </summary>
        void Analisis_DSPC_RealTime_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                if (Startup.Initialize())
                {
                    RhinoApp.RunScript("!_lyCancel", false);
                    // The shadow density modes belong to AnalysisController, which is the type
                    // kept active here.
                    SessionRegistry.GetOrCreateSession(RhinoDoc.ActiveDoc).DeactivateExcept(typeof(AnalysisController), true);
                    lyShadowAnalysisRT.Checked(RhinoDoc.ActiveDoc);
                }
                else { Analisis_DSPC_RealTime_CheckBox.IsChecked = false; }
            }
            catch { RhinoApp.WriteLine("Lynx4D:: Error in Real-Time command"); }
        }
        /// <summary>
        /// Turning live mode off skips the Startup.Initialize check. It always cancels and then
        /// calls lyShadowAnalysisRT.Unchecked.
        /// </summary>
        void Analisis_DSPC_RealTime_Unchecked(object sender, RoutedEventArgs e)
        {
            try
            {
                RhinoApp.RunScript("!_lyCancel", false);
                lyShadowAnalysisRT.Unchecked(RhinoDoc.ActiveDoc);
            }
            catch { RhinoApp.WriteLine("Lynx4D:: Error in Real-Time command"); }
        }
        /// <summary>
        /// This stores low density as the shadow object mode. The low-density pass runs at once
        /// only when a live preview is active.
        /// </summary>
        void Analisis_DSPC_BajaDensidad_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                RhinoApp.RunScript("!_lyCancel", false);
                DocumentSession lynxDoc = SessionRegistry.GetOrCreateSession(RhinoDoc.ActiveDoc);
                lynxDoc.ShadowAnalysis.ObjectMode = AnalysisController.DensityMode.LowDensity;
                // Watcher may be null before any shadow analysis has run. The null-conditional
                // then yields null, and the density change is only stored, not run.
                bool? enTiempoReal = lynxDoc.ShadowAnalysis.Watcher?.IsPreview;
                // Both a null result and a false one skip the immediate run.
                if (enTiempoReal != null && enTiempoReal.GetValueOrDefault())
                {
                    lyShadowAnalysisLD.Go(RhinoDoc.ActiveDoc);
                }
            }
            catch { }
        }
        /// <summary>
        /// This stores high density as the shadow object mode.
        /// </summary>
        void Analisis_DSPC_AltaDensidad_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                RhinoApp.RunScript("!_lyCancel", false);
                DocumentSession lynxDoc = SessionRegistry.GetOrCreateSession(RhinoDoc.ActiveDoc);
                lynxDoc.ShadowAnalysis.ObjectMode = AnalysisController.DensityMode.HighDensity;
                // This re-runs the high-density pass at once only when a preview is live.
                // Otherwise, or before any shadow analysis has run, the new mode is only stored
                // for the next Calculate.
                if (lynxDoc.ShadowAnalysis.Watcher?.IsPreview == true)
                {
                    lyShadowAnalysisHD.Go(RhinoDoc.ActiveDoc);
                }
            }
            catch { }
        }
        /// <summary>
        /// The density radio picks the pass. Low density checked runs lyShadowAnalysisLD. Unchecked
        /// or null runs lyShadowAnalysisHD.
        /// </summary>
        void Analisis_DSPC_Calcular_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                RhinoApp.RunScript("!_lyCancel", false);
                if (Analisis_DSPC_BajaDensidad_RadioButton.IsChecked == true)
                {
                    lyShadowAnalysisLD.Go(RhinoDoc.ActiveDoc);
                }
                else
                {
                    lyShadowAnalysisHD.Go(RhinoDoc.ActiveDoc);
                }
            }
            catch { }
        }
        /// <summary>
        /// SelectionChanged is a bubbling routed event, so selectors nested inside the tabs also
        /// reach this handler. The OriginalSource and name check keeps a refresh to real tab
        /// switches of the object-analysis TabControl.
        /// </summary>
        void Analisis_Objeto_TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if ((e.OriginalSource is TabControl elemento) && elemento.Name == Analisis_Objeto_TabControl.Name)
                {
                    SessionRegistry.GetOrCreateSession(RhinoDoc.ActiveDoc).ObjectAnalysis.CommandMethod_Refresh(false);
                }
            }
            catch { RhinoApp.WriteLine($"Lynx4D:: Error in 'Real-Time Object Analysis command'"); }
        }
        /// <summary>
        /// Live object analysis deactivates the session's other analyses except AnalysisManager,
        /// starts it, and redraws.
        /// </summary>
        void Analisis_Objeto_RealTime_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                if (Startup.Initialize())
                {
                    RhinoApp.RunScript("!_lyCancel", false);
                    DocumentSession lynxDoc = SessionRegistry.GetOrCreateSession(RhinoDoc.ActiveDoc);
                    lynxDoc.DeactivateExcept(typeof(AnalysisManager), true);
                    lynxDoc.ObjectAnalysis.Start();
                    lynxDoc.Document.Views.Redraw();
                    // The tab-switch refresh is attached only while live mode is on. The Unchecked
                    // handler detaches it again.
                    Analisis_Objeto_TabControl.SelectionChanged += Analisis_Objeto_TabControl_SelectionChanged;
                }
            }
            catch { RhinoApp.WriteLine("Lynx4D:: Error in Real-Time command"); }
        }
        /// <summary>
        /// This stops live object analysis and redraws. The Unchecked handler runs only when
        /// Startup.Initialize succeeds.
        /// </summary>
        void Analisis_Objeto_RealTime_Unchecked(object sender, RoutedEventArgs e)
        {
            try
            {
                if (Startup.Initialize())
                {
                    RhinoApp.RunScript("!_lyCancel", false);
                    DocumentSession lynxDoc = SessionRegistry.GetOrCreateSession(RhinoDoc.ActiveDoc);
                    lynxDoc.ObjectAnalysis.Stop();
                    lynxDoc.Document.Views.Redraw();
                    Analisis_Objeto_TabControl.SelectionChanged -= Analisis_Objeto_TabControl_SelectionChanged;
                }
            }
            catch { RhinoApp.WriteLine("Lynx4D:: Error in Real-Time command"); }
        }
        /// <summary>
        /// These five buttons hand the active document to the matching command class's Go. They
        /// have no guard or catch of their own.
        /// </summary>
        void Analisis_Objeto_SeleccionarObjetos_Click(object sender, RoutedEventArgs e)
        {
            lySelectObjects.Go(RhinoDoc.ActiveDoc);
        }
        void Analisis_Objeto_AgregarObjetos_Click(object sender, RoutedEventArgs e)
        {
            lyAddObjects.Go(RhinoDoc.ActiveDoc);
        }
        void Analisis_Objeto_QuitarObjetos_Click(object sender, RoutedEventArgs e)
        {
            lyRemoveObjects.Go(RhinoDoc.ActiveDoc);
        }
        void Analisis_Objeto_MostrarObjetos_Click(object sender, RoutedEventArgs e)
        {
            lyShowObjects.Go(RhinoDoc.ActiveDoc);
        }
        void Analisis_Objeto_Analizar_Click(object sender, RoutedEventArgs e)
        {
            lyObjectAnalysis.Go(RhinoDoc.ActiveDoc);
        }
        /// <summary>
        /// Changing the appearance applies the new index to the object analysis, then restyles each
        /// of the six bar charts through CambiarApariencia_General.
        /// </summary>
        void Analisis_Objeto_Apariencia_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // The static field is set only after InitializeComponent returns. A selection
                // event raised while the markup is still loading therefore finds it null and is
                // ignored.
                if (Analisis_Objeto_Apariencia_ComboBox != null)
                {
                    // The session's ObjectAnalysis is not checked for null. If a call fails, the
                    // surrounding catch swallows the error silently.
                    AnalysisManager analisisObjeto = SessionRegistry.GetOrCreateSession(RhinoDoc.ActiveDoc).ObjectAnalysis;
                    //
                    analisisObjeto.CambiarApariencia_Indice(Analisis_Objeto_Apariencia_ComboBox.SelectedIndex);
                    // Cambio de la apariencia de los diagramas
                    //
                    List<AlnoviaChart_HorizontalBar> lis = new List<AlnoviaChart_HorizontalBar>();
                    // The order sets the order of restyling: length, area, volume, grade, point
                    // count, then expression.
                    lis.Add(Analisis_Objeto_Longitud_Diagrama);
                    lis.Add(Analisis_Objeto_Area_Diagrama);
                    lis.Add(Analisis_Objeto_Volumen_Diagrama);
                    lis.Add(Analisis_Objeto_Grado_Diagrama);
                    lis.Add(Analisis_Objeto_NumeroPuntos_Diagrama);
                    lis.Add(Analisis_Objeto_Expresion_Diagrama);
                    foreach (var item in lis)
                    {
                        analisisObjeto.CambiarApariencia_General(item);
                    }
                }
            }
            catch { }
        }
        /// <summary>
        /// Cambios al diagrama, no al rango
        /// </summary>
        void SeleccionarBarra(AlnoviaBar_Horizontal diagrama)
        {
            // A null bar, meaning nothing is selected in the chart, does nothing. Everything is
            // unselected first, so only the bar's document object ends up selected. The redraw
            // happens only when Select reports success.
            if (diagrama != null)
            {
                RhinoDoc rhinoDoc = RhinoDoc.ActiveDoc;
                rhinoDoc.Objects.UnselectAll();
                if (rhinoDoc.Objects.Select(diagrama.Alnovia_Id))
                {
                    rhinoDoc.Views.Redraw();
                }
            }
        }
        /// <summary>
        /// This selects the bar's object by Alnovia_Id and zooms the active viewport to the
        /// selection. Unlike SeleccionarBarra, it keeps any existing selection, so the zoom frames
        /// that selection together with the bar's object.
        /// </summary>
        void ZoomBarra(AlnoviaBar_Horizontal diagrama)
        {
            if (diagrama != null)
            {
                RhinoDoc rhinoDoc = RhinoDoc.ActiveDoc;
                if (rhinoDoc.Objects.Select(diagrama.Alnovia_Id))
                {
                    // The zoom runs only when Select succeeds, so a bar whose object is no longer
                    // in the document leaves the view unchanged.
                    rhinoDoc.Views.ActiveView.ActiveViewport.ZoomExtentsSelected();
                    rhinoDoc.Views.Redraw();
                }
            }
        }
        /// <summary>
        /// Selecting a bar in the expression chart selects its object in the document, and
        /// double-clicking it also zooms.
        /// </summary>
        void Analisis_Objeto_Expresion_Diagrama_Selected(object sender, RoutedEventArgs e)
        {
            SeleccionarBarra(Analisis_Objeto_Expresion_Diagrama.Alnovia_SelectedItem);
        }
        void Analisis_Objeto_Expresion_Diagrama_DoubleClick(object sender, RoutedEventArgs e)
        {
            ZoomBarra(Analisis_Objeto_Expresion_Diagrama.Alnovia_SelectedItem);
        }
        void Analisis_Objeto_Expresion_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
        }
        /// <summary>
        /// Each text input event this handler receives calls the static
        /// MostrarError_De_Expresion_De_Busqueda. No text is passed, and the input is not handled
        /// here.
        /// </summary>
        void Analisis_Objeto_Expresion_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            AnalysisManager.MostrarError_De_Expresion_De_Busqueda();
        }
        //
        void Analisis_Objeto_Longitud_Diagrama_Selected(object sender, RoutedEventArgs e)
        {
            // The length chart uses the same select-and-zoom pair as the other charts.
            SeleccionarBarra(Analisis_Objeto_Longitud_Diagrama.Alnovia_SelectedItem);
        }
        void Analisis_Objeto_Longitud_Diagrama_DoubleClick(object sender, RoutedEventArgs e)
        {
            ZoomBarra(Analisis_Objeto_Longitud_Diagrama.Alnovia_SelectedItem);
        }
        //
        void Analisis_Objeto_Longitud_Rango_Changed(object sender, RoutedEventArgs e)
        {
            // The slider's two bounds and the length chart are handed to CambiarRango_General,
            // which applies the range to that chart. The session's ObjectAnalysis is not
            // null-checked here.
            AnalysisManager analisisObjeto = SessionRegistry.GetOrCreateSession(RhinoDoc.ActiveDoc).ObjectAnalysis;
            //
            analisisObjeto.CambiarRango_General
                (Analisis_Objeto_Longitud_Diagrama,
                    Analisis_Objeto_Longitud_Rango.Alnovia_LowerValue,
                    Analisis_Objeto_Longitud_Rango.Alnovia_UpperValue
                );
        }
        //
        void Analisis_Objeto_Area_Diagrama_Selected(object sender, RoutedEventArgs e)
        {
            // This selects the area chart's bar object in the document.
            SeleccionarBarra(Analisis_Objeto_Area_Diagrama.Alnovia_SelectedItem);
        }
        void Analisis_Objeto_Area_Diagrama_DoubleClick(object sender, RoutedEventArgs e)
        {
            ZoomBarra(Analisis_Objeto_Area_Diagrama.Alnovia_SelectedItem);
        }
        void Analisis_Objeto_Area_Rango_Changed(object sender, RoutedEventArgs e)
        {
            // The area bounds are applied to the area chart the same way.
            AnalysisManager analisisObjeto = SessionRegistry.GetOrCreateSession(RhinoDoc.ActiveDoc).ObjectAnalysis;
            //
            analisisObjeto.CambiarRango_General
                (Analisis_Objeto_Area_Diagrama,
                    Analisis_Objeto_Area_Rango.Alnovia_LowerValue,
                    Analisis_Objeto_Area_Rango.Alnovia_UpperValue
                );
        }
        //
        void Analisis_Objeto_Volumen_Diagrama_Selected(object sender, RoutedEventArgs e)
        {
            // This selects the volume chart's bar object in the document.
            SeleccionarBarra(Analisis_Objeto_Volumen_Diagrama.Alnovia_SelectedItem);
        }
        void Analisis_Objeto_Volumen_Diagrama_DoubleClick(object sender, RoutedEventArgs e)
        {
            ZoomBarra(Analisis_Objeto_Volumen_Diagrama.Alnovia_SelectedItem);
        }
        void Analisis_Objeto_Volumen_Rango_Changed(object sender, RoutedEventArgs e)
        {
            // The volume bounds are applied to the volume chart.
            AnalysisManager analisisObjeto = SessionRegistry.GetOrCreateSession(RhinoDoc.ActiveDoc).ObjectAnalysis;
            //
            analisisObjeto.CambiarRango_General
                (Analisis_Objeto_Volumen_Diagrama,
                    Analisis_Objeto_Volumen_Rango.Alnovia_LowerValue,
                    Analisis_Objeto_Volumen_Rango.Alnovia_UpperValue
                );
        }
        //
        void Analisis_Objeto_Grado_Diagrama_Selected(object sender, RoutedEventArgs e)
        {
            // The grade chart has select and zoom handlers but no range slider in this class.
            SeleccionarBarra(Analisis_Objeto_Grado_Diagrama.Alnovia_SelectedItem);
        }
        void Analisis_Objeto_Grado_Diagrama_DoubleClick(object sender, RoutedEventArgs e)
        {
            ZoomBarra(Analisis_Objeto_Grado_Diagrama.Alnovia_SelectedItem);
        }
        //
        void Analisis_Objeto_NumeroPuntos_Diagrama_Selected(object sender, RoutedEventArgs e)
        {
            // This selects the point-count chart's bar object in the document.
            SeleccionarBarra(Analisis_Objeto_NumeroPuntos_Diagrama.Alnovia_SelectedItem);
        }
        void Analisis_Objeto_NumeroPuntos_Diagrama_DoubleClick(object sender, RoutedEventArgs e)
        {
            ZoomBarra(Analisis_Objeto_NumeroPuntos_Diagrama.Alnovia_SelectedItem);
        }
        void Analisis_Objeto_NumeroPuntos_Rango_Changed(object sender, RoutedEventArgs e)
        {
            // The point-count bounds are applied to the point-count chart. This is the last of the
            // four range sliders.
            AnalysisManager analisisObjeto = SessionRegistry.GetOrCreateSession(RhinoDoc.ActiveDoc).ObjectAnalysis;
            //
            analisisObjeto.CambiarRango_General
                (Analisis_Objeto_NumeroPuntos_Diagrama,
                    Analisis_Objeto_NumeroPuntos_Rango.Alnovia_LowerValue,
                    Analisis_Objeto_NumeroPuntos_Rango.Alnovia_UpperValue
                );
        }
    }
}
