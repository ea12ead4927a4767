/*
 * Holds the data for one horizontal chart bar as WPF dependency properties, so bindings or styles
 * can supply the values. The constructor also forces the invariant culture on the thread that
 * creates the bar. No property registers metadata or a change callback. Each one therefore starts
 * at its type's default (0 for the doubles, null for the strings and brushes), and nothing in this
 * class reacts when one is set. AlnoviaChart_HorizontalBar casts its selected list item to this
 * type.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace LanriRen.AlnoviaCharts
{
    /// <summary>
    /// Lógica de interacción para AlnoviaBar_Horizontal.xaml
    /// </summary>
    public partial class AlnoviaBar_Horizontal : UserControl
    {
        #region PROPERTIES

        /// <summary>
        /// Identifies the bar. Nothing here generates an id, so a bar keeps the default Guid until
        /// a caller assigns one.
        /// </summary>
        public static DependencyProperty Alnovia_IdProperty =
            DependencyProperty.Register("Alnovia_Id", typeof(Guid), typeof(AlnoviaBar_Horizontal));
        public Guid Alnovia_Id
        {
            get { return (Guid)GetValue(Alnovia_IdProperty); }
            set { SetValue(Alnovia_IdProperty, value); }
        }

        /// <summary>
        /// Free-form caller data; this class never reads it.
        /// </summary>
        public static DependencyProperty Alnovia_TagProperty =
            DependencyProperty.Register("Alnovia_Tag", typeof(string), typeof(AlnoviaBar_Horizontal));
        public string Alnovia_Tag
        {
            get { return (string)GetValue(Alnovia_TagProperty); }
            set { SetValue(Alnovia_TagProperty, value); }
        }

        /// <summary>
        /// Minimum, Value and Maximum are stored independently, and nothing here keeps Minimum
        /// &lt;= Value &lt;= Maximum. A caller that sets Value to 150 with Maximum at 100 reads 150
        /// back.
        /// </summary>
        public static DependencyProperty Alnovia_MinimumProperty =
            DependencyProperty.Register("Alnovia_Minimum", typeof(double), typeof(AlnoviaBar_Horizontal));
        public double Alnovia_Minimum
        {
            get { return (double)GetValue(Alnovia_MinimumProperty); }
            set { SetValue(Alnovia_MinimumProperty, value); }
        }

        public static DependencyProperty Alnovia_ValueProperty =
            DependencyProperty.Register("Alnovia_Value", typeof(double), typeof(AlnoviaBar_Horizontal));
        public double Alnovia_Value
        {
            get { return (double)GetValue(Alnovia_ValueProperty); }
            set { SetValue(Alnovia_ValueProperty, value); }
        }

        public static DependencyProperty Alnovia_MaximumProperty =
            DependencyProperty.Register("Alnovia_Maximum", typeof(double), typeof(AlnoviaBar_Horizontal));
        public double Alnovia_Maximum
        {
            get { return (double)GetValue(Alnovia_MaximumProperty); }
            set { SetValue(Alnovia_MaximumProperty, value); }
        }

        /// <summary>
        /// Label text. It is null until set, since no default value is registered.
        /// </summary>
        public static DependencyProperty Alnovia_TextProperty =
            DependencyProperty.Register("Alnovia_Text", typeof(string), typeof(AlnoviaBar_Horizontal));
        public string Alnovia_Text
        {
            get { return (string)GetValue(Alnovia_TextProperty); }
            set { SetValue(Alnovia_TextProperty, value); }
        }

        /// <summary>
        /// Typed as SolidColorBrush rather than Brush, so the property system rejects a gradient or
        /// any other Brush subclass when it is assigned.
        /// </summary>
        public static DependencyProperty Alnovia_BackgroundProperty =
            DependencyProperty.Register("Alnovia_Background", typeof(SolidColorBrush), typeof(AlnoviaBar_Horizontal));
        public SolidColorBrush Alnovia_Background
        {
            get { return (SolidColorBrush)GetValue(Alnovia_BackgroundProperty); }
            set { SetValue(Alnovia_BackgroundProperty, value); }
        }

        public static DependencyProperty Alnovia_ForegroundProperty =
            DependencyProperty.Register("Alnovia_Foreground", typeof(SolidColorBrush), typeof(AlnoviaBar_Horizontal));
        public SolidColorBrush Alnovia_Foreground
        {
            get { return (SolidColorBrush)GetValue(Alnovia_ForegroundProperty); }
            set { SetValue(Alnovia_ForegroundProperty, value); }
        }

        /// <summary>
        /// Kept separate from Alnovia_BarHeight; both start at 0 until set.
        /// </summary>
        public static DependencyProperty Alnovia_HeightProperty =
            DependencyProperty.Register("Alnovia_Height", typeof(double), typeof(AlnoviaBar_Horizontal));
        public double Alnovia_Height
        {
            get { return (double)GetValue(Alnovia_HeightProperty); }
            set { SetValue(Alnovia_HeightProperty, value); }
        }

        public static DependencyProperty Alnovia_BarHeightProperty =
            DependencyProperty.Register("Alnovia_BarHeight", typeof(double), typeof(AlnoviaBar_Horizontal));
        public double Alnovia_BarHeight
        {
            get { return (double)GetValue(Alnovia_BarHeightProperty); }
            set { SetValue(Alnovia_BarHeightProperty, value); }
        }

        #endregion PROPERTIES

        #region CONSTRUCTORS

        /// <summary>
        /// Setting CurrentCulture affects the whole calling thread, normally the UI thread, and not
        /// only this control. It is redone for every bar created. Afterwards, culture-sensitive
        /// calls on that thread format 0.5 as "0.5" rather than "0,5" and accept only "." as the
        /// decimal separator.
        /// </summary>
        public AlnoviaBar_Horizontal()
        {
            //change the culture to something tha uses "." as decimal separator
            // this is critical
            System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
            // The culture is switched first, so culture-dependent work during component
            // initialization already sees the invariant culture.
            InitializeComponent();
        }

        #endregion CONSTRUCTORS
    }
}
