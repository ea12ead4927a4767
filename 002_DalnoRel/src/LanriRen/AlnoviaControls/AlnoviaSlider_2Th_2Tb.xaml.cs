/*
 * Offers a range selector made of two inner sliders, LowerSlider_View and UpperSlider_View, plus
 * two text boxes. After the first Loaded, moving either slider pushes the other so lower never
 * exceeds upper, and hovering swaps the tag for a range text. When a text box handler runs, it
 * parses the text, clamps it to Alnovia_Minimum..Alnovia_Maximum and writes Alnovia_LowerValue or
 * Alnovia_UpperValue. The bubbling Alnovia_RangeChangedAndDragCompleted event is raised after each
 * successful text commit and after each drag completion that changed the value last reported.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Windows;
using System.Windows.Controls;

namespace LanriRen.AlnoviaControls
{
    public partial class AlnoviaSlider_2Th_2Tb : UserControl
    {
        // DEPENDENCY PROPERTIES =========================================================================================

        public static DependencyProperty Alnovia_MinimumProperty = DependencyProperty.Register("Alnovia_Minimum", typeof(double), typeof(AlnoviaSlider_2Th_2Tb));
        /// <summary>
        /// As with the Minimum registration above, no metadata is passed. Until set, the doubles
        /// are 0, Alnovia_Tag is null, Alnovia_Text_Domain_IsVisible is false and both corner radii
        /// are zero. With both bounds at 0, every text box commit clamps to 0.
        /// </summary>
        public static DependencyProperty Alnovia_MaximumProperty = DependencyProperty.Register("Alnovia_Maximum", typeof(double), typeof(AlnoviaSlider_2Th_2Tb));
        public static DependencyProperty Alnovia_LowerValueProperty = DependencyProperty.Register("Alnovia_LowerValue", typeof(double), typeof(AlnoviaSlider_2Th_2Tb));
        public static DependencyProperty Alnovia_UpperValueProperty = DependencyProperty.Register("Alnovia_UpperValue", typeof(double), typeof(AlnoviaSlider_2Th_2Tb));
        public static DependencyProperty Alnovia_RangeProperty = DependencyProperty.Register("Alnovia_Range", typeof(double), typeof(AlnoviaSlider_2Th_2Tb));
        public static DependencyProperty Alnovia_TagProperty = DependencyProperty.Register("Alnovia_Tag", typeof(string), typeof(AlnoviaSlider_2Th_2Tb));
        public static DependencyProperty Alnovia_Text_Domain_IsVisibleProperty = DependencyProperty.Register("Alnovia_Text_Domain_IsVisible", typeof(bool), typeof(AlnoviaSlider_2Th_2Tb));
        public static DependencyProperty Alnovia_CornerRadius_TextBox1Property = DependencyProperty.Register("Alnovia_CornerRadius_TextBox1", typeof(CornerRadius), typeof(AlnoviaSlider_2Th_2Tb));
        public static DependencyProperty Alnovia_CornerRadius_TextBox2Property = DependencyProperty.Register("Alnovia_CornerRadius_TextBox2", typeof(CornerRadius), typeof(AlnoviaSlider_2Th_2Tb));

        public double Alnovia_Minimum
        {
            get { return (double)GetValue(Alnovia_MinimumProperty); }
            set { SetValue(Alnovia_MinimumProperty, value); }
        }
        public double Alnovia_Maximum
        {
            get { return (double)GetValue(Alnovia_MaximumProperty); }
            set { SetValue(Alnovia_MaximumProperty, value); }
        }
        public double Alnovia_LowerValue
        {
            get { return (double)GetValue(Alnovia_LowerValueProperty); }
            set { SetValue(Alnovia_LowerValueProperty, value); }
        }
        public double Alnovia_UpperValue
        {
            get { return (double)GetValue(Alnovia_UpperValueProperty); }
            set { SetValue(Alnovia_UpperValueProperty, value); }
        }
        public double Alnovia_Range
        {
            get { return (double)GetValue(Alnovia_RangeProperty); }
            set { SetValue(Alnovia_RangeProperty, value); }
        }
        public string Alnovia_Tag
        {
            get { return (string)GetValue(Alnovia_TagProperty); }
            set { SetValue(Alnovia_TagProperty, value); }
        }
        public bool Alnovia_Text_Domain_IsVisible
        {
            get { return (bool)GetValue(Alnovia_Text_Domain_IsVisibleProperty); }
            set { SetValue(Alnovia_Text_Domain_IsVisibleProperty, value); }
        }
        public CornerRadius Alnovia_CornerRadius_TextBox1
        {
            get { return (CornerRadius)GetValue(Alnovia_CornerRadius_TextBox1Property); }
            set { SetValue(Alnovia_CornerRadius_TextBox1Property, value); }
        }
        public CornerRadius Alnovia_CornerRadius_TextBox2
        {
            get { return (CornerRadius)GetValue(Alnovia_CornerRadius_TextBox2Property); }
            set { SetValue(Alnovia_CornerRadius_TextBox2Property, value); }
        }

        // VARIABLES =====================================================================================================

        double? alnoviaLower = null;
        /// <summary>
        /// Holds the last value each thumb reported through a drag-completed event, and stays null
        /// until that thumb's first one. Since null != any double is true in C#, the first drag
        /// completion on each thumb always raises the event.
        /// </summary>
        double? alnoviaUpper = null;

        // CONSTRUCTOR ===================================================================================================

        public AlnoviaSlider_2Th_2Tb()
        {
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            InitializeComponent();

            // The handlers are attached on the first Loaded only, so a later load adds no second set.
            RoutedEventHandler loaded = null;
            // loaded starts as null so the lambda can unsubscribe itself; a local cannot be read
            // inside its own initializer.
            loaded = (e, r) =>
            {
                Loaded -= loaded;
                // The push-apart handlers exist only after Loaded, so slider values changed before
                // then are not reordered.
                this.LowerSlider_View.ValueChanged += (s, r0) => { this.lowerSlider_ValueChanged(); };
                this.UpperSlider_View.ValueChanged += (s, r0) => { this.upperSlider_ValueChanged(); };
                this.userControl.MouseEnter += (s0, e0) => { this.mouseEnter(); };
                this.userControl.MouseLeave += (s0, e0) => { this.mouseLeave(); };
            };
            Loaded += loaded;
        }

        // EVENTOS =======================================================================================================

        void lowerSlider_ValueChanged() { this.UpperSlider_View.Value = Math.Max(this.UpperSlider_View.Value, this.LowerSlider_View.Value); }

        /// <summary>
        /// Together with lowerSlider_ValueChanged above, keeps lower &lt;= upper by moving the
        /// other thumb instead of refusing the move. Example: with lower at 6, dragging upper from
        /// 10 to 4 gives lower = Min(4, 6) = 4. That change runs lowerSlider_ValueChanged, which
        /// sets upper to Max(4, 4) = 4. That is the same value, so no further ValueChanged follows
        /// and the exchange stops.
        /// </summary>
        void upperSlider_ValueChanged() { this.LowerSlider_View.Value = Math.Min(this.UpperSlider_View.Value, this.LowerSlider_View.Value); }

        void mouseEnter()
        {
            tag.Visibility = Visibility.Hidden;
            if (Alnovia_Text_Domain_IsVisible) { textoDominio.Visibility = Visibility.Visible; }
        }
        void mouseLeave()
        {
            tag.Visibility = Visibility.Visible;
            textoDominio.Visibility = Visibility.Hidden;
        }

        // EVENTOS PERSONALIZADOS ========================================================================================

        public static RoutedEvent Alnovia_RangeChangedAndDragCompletedEvent = EventManager.RegisterRoutedEvent("Alnovia_RangeChangedAndDragCompleted", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(AlnoviaSlider_2Th_2Tb));
        /// <summary>
        /// Raised from two paths: a drag completion whose property value differs from the last
        /// drag-reported one, and every text box handler that parses successfully, whether or not
        /// the value changed.
        /// </summary>
        public event RoutedEventHandler Alnovia_RangeChangedAndDragCompleted
        {
            add { AddHandler(Alnovia_RangeChangedAndDragCompletedEvent, value); }
            remove { RemoveHandler(Alnovia_RangeChangedAndDragCompletedEvent, value); }
        }
        void alnoviaRangeChangedAndDragCompletedEventGenerate()
        {
            // Only the event identity is passed; handlers read Alnovia_LowerValue and
            // Alnovia_UpperValue from the control.
            this.RaiseEvent(new RoutedEventArgs(Alnovia_RangeChangedAndDragCompletedEvent));
        }

        private void lowerSlider_Value_DragCompletedGenerator(object sender, System.Windows.Controls.Primitives.DragCompletedEventArgs e)
        {
            // Compares against the Alnovia_LowerValue property, not the slider's own value, and
            // records it only when the event is raised.
            if (alnoviaLower != Alnovia_LowerValue) { alnoviaRangeChangedAndDragCompletedEventGenerate(); alnoviaLower = Alnovia_LowerValue; }
        }
        private void upperSlider_Value_DragCompletedGenerator(object sender, System.Windows.Controls.Primitives.DragCompletedEventArgs e)
        {
            // Same rule as the lower thumb: != on double? compares values, so ending a drag at the
            // value already reported (7 after 7) raises nothing.
            if (alnoviaUpper != Alnovia_UpperValue) { alnoviaRangeChangedAndDragCompletedEventGenerate(); alnoviaUpper = Alnovia_UpperValue; }
        }

        // EVENTOS PARA EL VER ===========================================================================================

        private void textBoxLower_LostFocusGenerator(object sender, RoutedEventArgs e)
        {
            try
            {
                double newValue = Convert.ToDouble(LowerTextBox_View.Text);
                // Clamps only to the outer bounds, not to the other thumb: with Minimum 0 and
                // Maximum 100, typing 150 stores 100 and typing -3 stores 0.
                if (newValue < Alnovia_Minimum) { newValue = Alnovia_Minimum; } else if (newValue > Alnovia_Maximum) { newValue = Alnovia_Maximum; }
                Alnovia_LowerValue = newValue;
                // Raised even if the parsed value equals the current one, and alnoviaLower is not
                // updated here.
                alnoviaRangeChangedAndDragCompletedEventGenerate();
            }
            catch { }
        }
        private void textBoxUpper_LostFocusGenerator(object sender, RoutedEventArgs e)
        {
            try
            {
                // Mirrors the lower handler: it parses, clamps to
                // Alnovia_Minimum..Alnovia_Maximum, assigns Alnovia_UpperValue and raises the
                // event. alnoviaUpper keeps the last drag-reported value.
                double newValue = Convert.ToDouble(UpperTextBox_View.Text);
                if (newValue < Alnovia_Minimum) { newValue = Alnovia_Minimum; } else if (newValue > Alnovia_Maximum) { newValue = Alnovia_Maximum; }
                Alnovia_UpperValue = newValue;
                alnoviaRangeChangedAndDragCompletedEventGenerate();
            }
            catch { }
        }
    }
}
