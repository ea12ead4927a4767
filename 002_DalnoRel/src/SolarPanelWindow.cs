/*
 * Gives the program static access to controls inside the main window by looking each one up by
 * name with FindName and casting it to its expected type. The fields are filled once, in
 * declaration order, no later than the first read of any of them, so the main window must already
 * exist with its names registered. A name that is not found leaves its field null, while an
 * element of another type makes the cast throw; that surfaces as TypeInitializationException and
 * leaves the whole class unusable afterwards.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;

internal class SolarPanelWindow : Window
{
    /// <summary>
    /// Each field keeps whatever FindName returned during type initialization; if the window's
    /// content is later replaced, these references still point at the old elements.
    /// </summary>
    public static Slider LatitudeSlider = (Slider)Application.Current.MainWindow.FindName("Solar_Comun_Latitud_Slider_View");
    public static Slider NorthSlider = (Slider)Application.Current.MainWindow.FindName("Solar_Comun_Norte_Slider_View");
    public static Slider MonthSlider = (Slider)Application.Current.MainWindow.FindName("Solar_Comun_Mes_Slider_View");
    public static Slider DaySlider = (Slider)Application.Current.MainWindow.FindName("Solar_Comun_Dia_Slider_View");
    /// <summary>
    /// Typed only as UIElement, so callers must cast to reach anything beyond the base element API.
    /// </summary>
    public static UIElement View2d = (UIElement)Application.Current.MainWindow.FindName("Vista2d");
    public static Canvas ImageBackgroundCanvas = (Canvas)Application.Current.MainWindow.FindName("Solar_DSPC_ImagenFondo_Canvas_View");
    public static Rectangle ImageBackgroundRectangle = (Rectangle)Application.Current.MainWindow.FindName("Solar_DSPC_ImagenFondo_Rectangle_View");
    /// <summary>
    /// A Slider coerces its Value between Minimum and Maximum, so values written through these
    /// slider fields stay in range.
    /// </summary>
    public static Slider ImageOpacitySlider = (Slider)Application.Current.MainWindow.FindName("Solar_DSPC_ImagenFondo_Slider_Opacidad");
    public static Slider ImageXSlider = (Slider)Application.Current.MainWindow.FindName("Solar_DSPC_ImagenFondo_Slider_X");
    public static Slider ImageYSlider = (Slider)Application.Current.MainWindow.FindName("Solar_DSPC_ImagenFondo_Slider_Y");
    public static Slider ImageScaleSlider = (Slider)Application.Current.MainWindow.FindName("Solar_DSPC_ImagenFondo_Slider_Escala");
    /// <summary>
    /// An element added to one of these canvases must first be removed from any other parent, or
    /// Children.Add throws.
    /// </summary>
    public static Canvas ShadowLayerCanvas = (Canvas)Application.Current.MainWindow.FindName("Solar_DSPC_Sombra_Capa_View");
    public static Canvas ShadowLayerBakedCanvas = (Canvas)Application.Current.MainWindow.FindName("Solar_DSPC_Sombra_CapaBaked_View");
    /// <summary>
    /// A Viewbox, not a Canvas: it holds a single Child and scales it to fit.
    /// </summary>
    public static Viewbox ShadowBitmapViewbox = (Viewbox)Application.Current.MainWindow.FindName("Solar_DSPC_Sombra_Capa_BITMAP_View");
    public static Canvas ShadowBakedBitmapCanvas = (Canvas)Application.Current.MainWindow.FindName("Solar_DSPC_Sombra_CapaBaked_BITMAP_View");
    public static Canvas ShadowPvLayerCanvas = (Canvas)Application.Current.MainWindow.FindName("Solar_DSPC_Sombra_PV_Capa_View");
    public static Slider ShadowPvAngleSlider = (Slider)Application.Current.MainWindow.FindName("Solar_DSPC_Sombra_PV_Angulo_Slider_View");
    public static Canvas DiagramLayerCanvas = (Canvas)Application.Current.MainWindow.FindName("Solar_DSPC_Diagrama_Capa_View");
    /// <summary>
    /// CheckBox.IsChecked is a nullable bool, so a three-state box can report null as well as true
    /// or false.
    /// </summary>
    public static CheckBox DiagramVisibilityCheckBox = (CheckBox)Application.Current.MainWindow.FindName("Solar_DSPC_Diagrama_Capa_Visibilidad_CheckBox_View");
    public static Canvas SunPathLayerCanvas = (Canvas)Application.Current.MainWindow.FindName("Solar_DSPC_TrayectoriaSolar_Capa_View");
    public static Canvas SunPathBakedCanvas = (Canvas)Application.Current.MainWindow.FindName("Solar_DSPC_TrayectoriaSolar_CapaBaked_View");
    public static CheckBox SunPathEnableCheckBox = (CheckBox)Application.Current.MainWindow.FindName("Solar_DSPC_TrayectoriaSolar_Habilitar_CheckBox_View");
    public static CheckBox SunPathLayerVisibilityCheckBox = (CheckBox)Application.Current.MainWindow.FindName("Solar_DSPC_TrayectoriaSolar_Capa_Visibilidad_CheckBox_View");
    public static CheckBox SunPathBakedVisibilityCheckBox = (CheckBox)Application.Current.MainWindow.FindName("Solar_DSPC_TrayectoriaSolar_CapaBaked_Visibilidad_CheckBox_View");
    public static Canvas MaskLayerCanvas = (Canvas)Application.Current.MainWindow.FindName("Solar_DSPC_Mascara_Capa_View");
    public static Canvas MaskBakedCanvas = (Canvas)Application.Current.MainWindow.FindName("Solar_DSPC_Mascara_CapaBake_View");
    public static CheckBox MaskLayerVisibilityCheckBox = (CheckBox)Application.Current.MainWindow.FindName("Solar_DSPC_Mascara_Capa_Visibilidad_CheckBox_View");
    public static CheckBox MaskBakedVisibilityCheckBox = (CheckBox)Application.Current.MainWindow.FindName("Solar_DSPC_Mascara_CapaBaked_Visibilidad_CheckBox_View");
    /// <summary>
    /// These are the same button instances shown in the window, so handlers attached through these
    /// fields act on the visible buttons.
    /// </summary>
    public static Button MaskPreviousButton = (Button)Application.Current.MainWindow.FindName("Solar_DSPC_Mascara_Anterior_Button_View");
    public static Button MaskNextButton = (Button)Application.Current.MainWindow.FindName("Solar_DSPC_Mascara_Siguiente_Button_View");
    /// <summary>
    /// ContentControl holds a single Content object, unlike the Canvas layers that hold many
    /// children.
    /// </summary>
    public static ContentControl AngleLayerControl = (ContentControl)Application.Current.MainWindow.FindName("Solar_DSPC_Angulo_Capa_View");
    public static Canvas InteractiveAngleLayerCanvas = (Canvas)Application.Current.MainWindow.FindName("Solar_DSPC_AnguloInteractivo_Capa_View");
    public static Canvas InteractiveAngleBakedCanvas = (Canvas)Application.Current.MainWindow.FindName("Solar_DSPC_AnguloInteractivo_CapaBaked_View");
    public static StackPanel ImageSizePanel = (StackPanel)Application.Current.MainWindow.FindName("Solar_DSPC_Imagen_AnchoAlto_StackPanel_View");
    /// <summary>
    /// Width and height arrive as TextBox text and must be parsed before they can be used as
    /// numbers.
    /// </summary>
    public static TextBox ImageWidthTextBox = (TextBox)Application.Current.MainWindow.FindName("Solar_DSPC_Imagen_Ancho_TextBox_View");
    public static TextBox ImageHeightTextBox = (TextBox)Application.Current.MainWindow.FindName("Solar_DSPC_Imagen_Alto_TextBox_View");
    public static Button ImagePrintButton = (Button)Application.Current.MainWindow.FindName("Solar_DSPC_Imagen_Imprimir_Button_View");
    public static ContentControl LegendLayerControl = (ContentControl)Application.Current.MainWindow.FindName("Solar_DSPC_Leyenda_Capa_View");
    public static Canvas LabelLayerCanvas = (Canvas)Application.Current.MainWindow.FindName("Solar_DSPC_Etiqueta_Capa_View");
    /// <summary>
    /// Strokes drawn here live in the InkCanvas's Strokes collection; ShapeBuilder.MergeIntoCanvas
    /// can turn such strokes into polylines.
    /// </summary>
    public static InkCanvas PaintInkCanvas = (InkCanvas)Application.Current.MainWindow.FindName("Solar_DSPC_Pintura_InkCanvas_View");
    public static ListBox PaintColorsListBox = (ListBox)Application.Current.MainWindow.FindName("Solar_DSPC_Pintura_Colores_View");
    public static Slider PaintThicknessSlider = (Slider)Application.Current.MainWindow.FindName("Solar_DSPC_Pintura_Espesor_View");
    public static Canvas CoordinatesMainCanvas = (Canvas)Application.Current.MainWindow.FindName("Solar_DSPC_CapaCoordenadas_CanvasPrincipal_View");
    public static Canvas CoordinatesPointerCanvas = (Canvas)Application.Current.MainWindow.FindName("Solar_DSPC_CapaCoordenadas_CanvasContenedorPuntero_View");
    public static TextBlock CoordinatesTextBlock = (TextBlock)Application.Current.MainWindow.FindName("Solar_DSPC_CapaCoordenadas_TextBlock_View");
    /// <summary>
    /// Like every field here, it stays null if the window has no element by this name.
    /// </summary>
    public static TextBlock WatermarkTextBlock = (TextBlock)Application.Current.MainWindow.FindName("Solar_DSPC_MarcaDeAgua_TextBlock_View");
}
