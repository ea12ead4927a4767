/*
 * Exposes slider-style settings (minimum, value, maximum, tick frequency, snapping) as dependency
 * properties on a user control. Value changes received by Slider_Value_ValueGenerator are
 * re-raised as the bubbling Alnovia_ValueChanged routed event. The constructor switches the thread
 * to the invariant culture and builds the XAML content. It then waits for the first Loaded before
 * attaching hover handlers. Those handlers swap the tag for the range text, and that state lives
 * only in the Visibility of the tag and textoDominio elements.
 */
using System.Globalization;
using System.Threading;
using System.Windows;
using System.Windows.Controls;

namespace LanriRen.AlnoviaControls
{
    public partial class AlnoviaSlider_1Th : UserControl
    {
        // DEPENDENCY PROPERTIES =========================================================================================

        public static DependencyProperty Alnovia_MinimumProperty = DependencyProperty.Register("Alnovia_Minimum", typeof(double), typeof(AlnoviaSlider_1Th));
        /// <summary>
        /// None of these registrations, including the Minimum one above, passes metadata. Until
        /// they are set, the doubles are 0, the bools false, Alnovia_Tag null and the corner radius
        /// all zero. While Alnovia_Text_Domain_IsVisible is false, the range text never appears on
        /// hover.
        /// </summary>
        public static DependencyProperty Alnovia_ValueProperty = DependencyProperty.Register("Alnovia_Value", typeof(double), typeof(AlnoviaSlider_1Th));
        public static DependencyProperty Alnovia_MaximumProperty = DependencyProperty.Register("Alnovia_Maximum", typeof(double), typeof(AlnoviaSlider_1Th));
        public static DependencyProperty Alnovia_TickFrequencyProperty = DependencyProperty.Register("Alnovia_TickFrequency", typeof(double), typeof(AlnoviaSlider_1Th));
        public static DependencyProperty Alnovia_IsSnapToTickEnabledProperty = DependencyProperty.Register("Alnovia_IsSnapToTickEnabled", typeof(bool), typeof(AlnoviaSlider_1Th));
        public static DependencyProperty Alnovia_TagProperty = DependencyProperty.Register("Alnovia_Tag", typeof(string), typeof(AlnoviaSlider_1Th));
        public static DependencyProperty Alnovia_Text_Domain_IsVisibleProperty = DependencyProperty.Register("Alnovia_Text_Domain_IsVisible", typeof(bool), typeof(AlnoviaSlider_1Th));
        public static DependencyProperty Alnovia_CornerRadiusProperty = DependencyProperty.Register("Alnovia_CornerRadius", typeof(CornerRadius), typeof(AlnoviaSlider_1Th));

        /// <summary>
        /// The wrappers only forward to GetValue and SetValue. XAML and bindings set the value
        /// through the property system directly, so code added to a setter would not run for them.
        /// </summary>
        public double Alnovia_Minimum
        {
            get { return (double)GetValue(Alnovia_MinimumProperty); }
            set { SetValue(Alnovia_MinimumProperty, value); }
        }
        public double Alnovia_Value
        {
            get { return (double)GetValue(Alnovia_ValueProperty); }
            set { SetValue(Alnovia_ValueProperty, value); }
        }
        public double Alnovia_Maximum
        {
            get { return (double)GetValue(Alnovia_MaximumProperty); }
            set { SetValue(Alnovia_MaximumProperty, value); }
        }
        public double Alnovia_TickFrequency
        {
            get { return (double)GetValue(Alnovia_TickFrequencyProperty); }
            set { SetValue(Alnovia_TickFrequencyProperty, value); }
        }
        public bool Alnovia_IsSnapToTickEnabled
        {
            get { return (bool)GetValue(Alnovia_IsSnapToTickEnabledProperty); }
            set { SetValue(Alnovia_IsSnapToTickEnabledProperty, value); }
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
        public CornerRadius Alnovia_CornerRadius
        {
            get { return (CornerRadius)GetValue(Alnovia_CornerRadiusProperty); }
            set { SetValue(Alnovia_CornerRadiusProperty, value); }
        }

        // CONSTRUCTOR ===================================================================================================

        public AlnoviaSlider_1Th()
        {
            // This changes the culture of the whole calling thread, not only this control, so
            // later number formatting or parsing on that thread follows invariant rules, such as
            // '.' as the decimal separator; every new instance sets it again.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            InitializeComponent();

            // Mouse handlers are attached on the first Loaded only, so hover behavior starts after
            // the control first loads and a later load adds no second pair.
            RoutedEventHandler loaded = null;
            // loaded is declared as null first so the lambda can refer to itself and unsubscribe;
            // a local cannot be read inside its own initializer.
            loaded = (e, r) =>
            {
                Loaded -= loaded;
                // These anonymous handlers are never removed, so they stay attached for as long as
                // userControl exists.
                this.userControl.MouseEnter += (s0, e0) => { this.mouseEnter(); };
                this.userControl.MouseLeave += (s0, e0) => { this.mouseLeave(); };
            };
            Loaded += loaded;
        }

        // EVENTOS =======================================================================================================

        void mouseEnter()
        {
            tag.Visibility = Visibility.Hidden;
            // The range text appears only when Alnovia_Text_Domain_IsVisible is true, and leaving
            // always hides it.
            if (Alnovia_Text_Domain_IsVisible) { textoDominio.Visibility = Visibility.Visible; }
        }
        void mouseLeave()
        {
            // Leaving restores the tag whatever the property says, so once the handlers are
            // attached the tag is hidden exactly while the pointer is over the control.
            tag.Visibility = Visibility.Visible;
            textoDominio.Visibility = Visibility.Hidden;
        }

        // EVENTOS PERSONALIZADOS ========================================================================================

        public static RoutedEvent Alnovia_ValueChangedEvent = EventManager.RegisterRoutedEvent("Alnovia_ValueChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(AlnoviaSlider_1Th));
        /// <summary>
        /// Bubbling lets an ancestor in the element tree handle the change, for example through
        /// AddHandler, without holding a reference to this control.
        /// </summary>
        public event RoutedEventHandler Alnovia_ValueChanged
        {
            add { AddHandler(Alnovia_ValueChangedEvent, value); }
            remove { RemoveHandler(Alnovia_ValueChangedEvent, value); }
        }
        /// <summary>
        /// The args carry only the event identity and RaiseEvent sets Source to this control; no
        /// old or new value is passed, so handlers must read Alnovia_Value or other properties
        /// themselves.
        /// </summary>
        void alnoviaValueChangedEventGenerate()
        {
            this.RaiseEvent(new RoutedEventArgs(Alnovia_ValueChangedEvent));
        }

        /// <summary>
        /// The parameters match Slider.ValueChanged, but sender and e are ignored, so each call
        /// produces exactly one Alnovia_ValueChanged with no values attached.
        /// </summary>
        private void Slider_Value_ValueGenerator(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            alnoviaValueChangedEventGenerate();
        }
    }
}
