/*
 * Holds the appearance settings of a sun-path chart and round-trips them through DataContract
 * serialization under fixed dotted element names. Each setting follows one pattern: a public
 * static readonly default, a private instance field initialized from it, and a property that
 * exposes the field. For the sun-path, shadow and guideline settings, the setter also copies the
 * value into a public static field. Drawing code such as SunChartBuilder reads those static fields
 * directly, so whichever instance most recently ran a setter decides what gets drawn. Creating an
 * instance never touches the static copies; only a setter call does.
 */
using System.Runtime.Serialization;
using System.Windows.Media;

namespace DalnoRel.Model.Usuario
{
    /// <summary>
    /// The contract name and empty namespace make the root a bare Appearance element, so renaming
    /// the class does not change the serialized form. With no Order set on any member,
    /// DataContractSerializer writes the members sorted alphabetically by their Name strings.
    /// </summary>
    [DataContract(Namespace = "", Name = "Appearance")]
    class Apariencia : IExtensibleDataObject
    {
        #region Propiedades
        /// <summary>
        /// Receives any incoming elements that match no DataMember, and the serializer writes them
        /// back on save, so unrecognized settings survive a load-save cycle.
        /// </summary>
        private ExtensionDataObject _exData;
        public ExtensionDataObject ExtensionData 
        {
            get 
            {
                return _exData;
            }
            set 
            {
                _exData = value;
            }
        }

        /// <summary>
        /// DataContractSerializer builds instances without running constructors or field
        /// initializers. A setting missing from the input therefore ends up with its type's default
        /// value, not with the default declared here.
        /// </summary>
        public static readonly Color defaultBackgroundColor = Color.FromRgb(255, 255, 255);
        private Color _fondoColor = defaultBackgroundColor;
        /// <summary>
        /// The serialized name is independent of the property name, so renaming FondoColor keeps
        /// existing XML compatible. Changing this string stops data written under the old name from
        /// loading into this property.
        /// </summary>
        [DataMember(Name = "Solar.CSPD.Background")]
        public Color FondoColor 
        {
            get 
            {
                return _fondoColor;
            }
            set
            {
                _fondoColor = value;
            }
        }

        /// <summary>
        /// Stored as free text; nothing here checks it against a set of allowed values.
        /// </summary>
        public static readonly string defaultBackgroundType = "Transparent";
        private string _fondoColorType = defaultBackgroundType;
        [DataMember(Name = "Solar.CSPD.Background.Type")]
        public string FondoColorType
        {
            get
            {
                return _fondoColorType;
            }
            set
            {
                _fondoColorType = value;
            }
        }

        public static readonly System.Windows.Media.Color defaultSunPathJuneColor = System.Windows.Media.Color.FromRgb(255, 205, 0);
        private System.Windows.Media.Color _trayectoriaSolar_junio = defaultSunPathJuneColor;
        /// <summary>
        /// Static copy read by the chart drawing code. It starts at the default and changes only
        /// when the setter below runs, which includes deserialization whenever the element is
        /// present.
        /// </summary>
        public static System.Windows.Media.Color sunPathJuneColor = defaultSunPathJuneColor;
        [DataMember(Name = "Solar.CSPD.SunPath.June.Stroke")]
        public System.Windows.Media.Color TrayectoriaSolar_Junio_Color
        {
            get
            {
                return _trayectoriaSolar_junio;
            }
            set
            {
                _trayectoriaSolar_junio = value;
                // Keeping the static copy in step is what lets an edited or loaded color reach the
                // drawing code. Without this line the instance would save the new color while
                // charts kept drawing the previous one.
                sunPathJuneColor = value;
            }
        }

        public static readonly System.Windows.Media.Color defaultSunPathMarchSeptemberColor = System.Windows.Media.Color.FromRgb(0, 200, 0);
        private System.Windows.Media.Color _trayectoriaSolar_MarzoSeptiembre = defaultSunPathMarchSeptemberColor;
        /// <summary>
        /// In the grid this color draws only the curve of the third listed month, which is March.
        /// </summary>
        public static System.Windows.Media.Color sunPathMarchSeptemberColor = defaultSunPathMarchSeptemberColor;
        [DataMember(Name = "Solar.CSPD.SunPath.MarchSeptember.Stroke")]
        public System.Windows.Media.Color TrayectoriaSolar_MarzoSeptiembre_Color
        {
            get
            {
                return _trayectoriaSolar_MarzoSeptiembre;
            }
            set
            {
                _trayectoriaSolar_MarzoSeptiembre = value;
                sunPathMarchSeptemberColor = value;
            }
        }

        public static readonly System.Windows.Media.Color defaultSunPathDecemberColor = System.Windows.Media.Color.FromRgb(0, 120, 205);
        private System.Windows.Media.Color _trayectoriaSolar_diciembre = defaultSunPathDecemberColor;
        public static System.Windows.Media.Color sunPathDecemberColor = defaultSunPathDecemberColor;
        [DataMember(Name = "Solar.CSPD.SunPath.December.Stroke")]
        public System.Windows.Media.Color TrayectoriaSolar_Diciembre_Color
        {
            get
            {
                return _trayectoriaSolar_diciembre;
            }
            set
            {
                _trayectoriaSolar_diciembre = value;
                sunPathDecemberColor = value;
            }
        }

        public static readonly System.Windows.Media.Color defaultSunPathMonthColor = System.Windows.Media.Color.FromRgb(150, 150, 150);
        private System.Windows.Media.Color _trayectoriaSolar_mes = defaultSunPathMonthColor;
        /// <summary>
        /// The grid uses this color for every month curve other than March, June and December.
        /// </summary>
        public static System.Windows.Media.Color sunPathMonthColor = defaultSunPathMonthColor;
        [DataMember(Name = "Solar.CSPD.SunPath.Month.Stroke")]
        public System.Windows.Media.Color TrayectoriaSolar_Mes_Color
        {
            get
            {
                return _trayectoriaSolar_mes;
            }
            set
            {
                _trayectoriaSolar_mes = value;
                sunPathMonthColor = value;
            }
        }

        public static readonly System.Windows.Media.Color defaultSunPathHourColor = System.Windows.Media.Color.FromRgb(100, 100, 100);
        private System.Windows.Media.Color _trayectoriaSolar_hora = defaultSunPathHourColor;
        /// <summary>
        /// The grid uses this color for all hour lines and for the hour labels.
        /// </summary>
        public static System.Windows.Media.Color sunPathHourColor = defaultSunPathHourColor;
        [DataMember(Name = "Solar.CSPD.SunPath.Hour.Stroke")]
        public System.Windows.Media.Color TrayectoriaSolar_Hora_Color
        {
            get
            {
                return _trayectoriaSolar_hora;
            }
            set
            {
                _trayectoriaSolar_hora = value;
                sunPathHourColor = value;
            }
        }

        public static readonly System.Windows.Media.Color defaultInteractiveSunPathColor = System.Windows.Media.Color.FromRgb(255, 130, 0);
        private System.Windows.Media.Color _trayectoriaSolar_Interactiva = defaultInteractiveSunPathColor;
        /// <summary>
        /// Read by every interactive drawing in SunChartBuilder: the plain day path, the dashed
        /// paths and both position markers.
        /// </summary>
        public static System.Windows.Media.Color interactiveSunPathColor = defaultInteractiveSunPathColor;
        [DataMember(Name = "Solar.CSPD.InteractiveSunPath.Stroke")]
        public System.Windows.Media.Color TrayectoriaSolar_Interactiva_Color
        {
            get
            {
                return _trayectoriaSolar_Interactiva;
            }
            set
            {
                _trayectoriaSolar_Interactiva = value;
                interactiveSunPathColor = value;
            }
        }

        public static readonly System.Windows.Media.Color defaultShadowFillColor = System.Windows.Media.Color.FromRgb(120, 0, 0);
        private System.Windows.Media.Color _patrones_fill = defaultShadowFillColor;
        public static System.Windows.Media.Color shadowFillColor = defaultShadowFillColor;
        [DataMember(Name = "Solar.CSPD.Shadow.Fill")]
        public System.Windows.Media.Color Patrones_Fill_Color
        {
            get 
            { 
                return _patrones_fill; 
            }
            set 
            { 
                _patrones_fill = value;
                shadowFillColor = value;
            }
        }

        public static readonly System.Windows.Media.Color defaultShadowStrokeColor = System.Windows.Media.Color.FromRgb(70, 0, 0);
        private System.Windows.Media.Color _patrones_stroke = defaultShadowStrokeColor;
        public static System.Windows.Media.Color shadowStrokeColor = defaultShadowStrokeColor;
        [DataMember(Name = "Solar.CSPD.Shadow.Stroke")]
        public System.Windows.Media.Color Patrones_Stroke_Color
        {
            get 
            { 
                return _patrones_stroke; 
            }
            set 
            { 
                _patrones_stroke = value;
                shadowStrokeColor = value;
            }
        }

        public static readonly bool defaultShadowWireframe = false;
        private bool _patrones_wireframe = defaultShadowWireframe;
        /// <summary>
        /// The same static-copy pattern as the colors, applied to a flag.
        /// </summary>
        public static bool shadowWireframe = defaultShadowWireframe;
        [DataMember(Name = "Solar.CSPD.Shadow.IsWireframe")]
        public bool Patrones_Wireframe
        {
            get 
            { 
                return _patrones_wireframe; 
            }
            set 
            { 
                _patrones_wireframe = value;
                shadowWireframe = value;
            }
        }

        public static readonly double defaultAngleFontSize = 4.0;
        /// <summary>
        /// No range check, so zero or negative sizes are stored as given.
        /// </summary>
        private double _anguloTamaño = defaultAngleFontSize;
        [DataMember(Name = "Solar.CSPD.Grid.Angle.Fontsize")]
        public double AnguloTamaño
        {
            get 
            {
                return _anguloTamaño;
            }
            set 
            {
                _anguloTamaño = value;
            }
        }

        /// <summary>
        /// Like the background, angle size, legend and tag settings, this color has no static copy.
        /// It reaches drawing code only through an Apariencia instance.
        /// </summary>
        public static readonly Color defaultAngleColor = Color.FromRgb(100, 100, 100);
        private Color _anguloColor = defaultAngleColor;
        [DataMember(Name = "Solar.CSPD.Grid.Angle.Stroke")]
        public Color AnguloColor
        {
            get 
            {
                return _anguloColor;
            }
            set 
            {
                _anguloColor = value;
            }
        }

        public static readonly System.Windows.Media.Color defaultAcimuthStrokeColor = System.Windows.Media.Color.FromRgb(0, 140, 140);
        private System.Windows.Media.Color _solarAnguloInteractivoAlpha = defaultAcimuthStrokeColor;
        public static System.Windows.Media.Color acimuthStrokeColor = defaultAcimuthStrokeColor;
        [DataMember(Name = "Solar.CSPD.Guideline.Angle.Acimuth.Stroke")]
        public System.Windows.Media.Color Solar_DSPC_AnguloInteractivoAlpha_Stroke_Color
        {
            get 
            {
                return _solarAnguloInteractivoAlpha;
            }
            set 
            {
                _solarAnguloInteractivoAlpha = value;
                acimuthStrokeColor = value;
            }
        }

        public static readonly System.Windows.Media.Color defaultAltitudeStrokeColor = System.Windows.Media.Color.FromRgb(255, 100, 100);
        private System.Windows.Media.Color _solarAnguloInteractivoBeta = defaultAltitudeStrokeColor;
        /// <summary>
        /// Kept in step by the setter exactly like the acimuth color above.
        /// </summary>
        public static System.Windows.Media.Color altitudeStrokeColor = defaultAltitudeStrokeColor;
        [DataMember(Name = "Solar.CSPD.Guideline.Angle.Altitude.Stroke")]
        public System.Windows.Media.Color Solar_DSPC_AnguloInteractivoBeta_Stroke_Color 
        {
            get
            {
                return _solarAnguloInteractivoBeta;
            }
            set 
            {
                _solarAnguloInteractivoBeta = value;
                altitudeStrokeColor = value;
            }
        }

        public static readonly double defaultLegendScale = 1.0;
        /// <summary>
        /// Stored without validation; any double, including zero, is accepted.
        /// </summary>
        private double _leyendaEscala = defaultLegendScale;
        [DataMember(Name = "Solar.CSPD.Legend.Scale")]
        public double LeyendaEscala
        {
            get 
            {
                return _leyendaEscala;
            }
            set 
            { 
                _leyendaEscala = value;
            }
        }

        public static readonly Color defaultLegendColor = Color.FromRgb(100, 100, 100);
        private Color _leyendaColor = defaultLegendColor;
        [DataMember(Name = "Solar.CSPD.Legend.Foreground")]
        public Color LeyendaColor
        {
            get { return _leyendaColor; }
            set { _leyendaColor = value; }
        }

        /// <summary>
        /// Has no DataMember, so the title is neither saved nor loaded. Because initializers are
        /// skipped on deserialization, a deserialized instance holds null here rather than "Title".
        /// </summary>
        private string _title = "Title";
        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }

        /// <summary>
        /// The grid's hour labels use a fixed font size of 4 and do not read this value.
        /// </summary>
        public static readonly double defaultTagFontSize = 7.0;
        private double _etiquetaTamaño = defaultTagFontSize;
        [DataMember(Name = "Solar.CSPD.Tag.Fontsize")]
        public double EtiquetaTamaño
        {
            get { return _etiquetaTamaño; }
            set { _etiquetaTamaño = value; }
        }

        public static readonly Color defaultTagColor = Color.FromRgb(100, 100, 100);
        private Color _etiquetaColor = defaultTagColor;
        [DataMember(Name = "Solar.CSPD.Tag.Foreground")]
        public Color EtiquetaColor
        {
            get { return _etiquetaColor; }
            set { _etiquetaColor = value; }
        }
        #endregion
    }
}
