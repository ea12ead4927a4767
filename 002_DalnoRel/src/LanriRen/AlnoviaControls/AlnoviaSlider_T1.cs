/*
 * Extends the standard Slider with three dependency properties: a text, a corner radius and a text
 * box enabled flag. They only store values. Nothing in this class reads them, so they change what
 * is shown only where a style or template binds to them. All other behavior is the base Slider's.
 */
using System.Windows;
using System.Windows.Controls;

namespace LanriRen.AlnoviaControls
{
    public class AlnoviaSlider_T1 : Slider
    {
        // DEPENDENCY PROPERTIES =========================================================================================

        public static DependencyProperty Alnovia_Text_1Property = DependencyProperty.Register("Alnovia_Text_1", typeof(string), typeof(AlnoviaSlider_T1));
        /// <summary>
        /// Like Alnovia_Text_1Property above, these are registered without metadata. Until set,
        /// Alnovia_Text_1 is null, the corner radius is all zero and Alnovia_TextBoxIsEnabled_1 is
        /// false.
        /// </summary>
        public static DependencyProperty Alnovia_CornerRadius_1Property = DependencyProperty.Register("Alnovia_CornerRadius_1", typeof(CornerRadius), typeof(AlnoviaSlider_T1));
        public static DependencyProperty Alnovia_TextBoxIsEnabled_1Property = DependencyProperty.Register("Alnovia_TextBoxIsEnabled_1", typeof(bool), typeof(AlnoviaSlider_T1));

        public string Alnovia_Text_1
        {
            get { return (string)GetValue(Alnovia_Text_1Property); }
            set { SetValue(Alnovia_Text_1Property, value); }
        }
        public CornerRadius Alnovia_CornerRadius_1
        {
            get { return (CornerRadius)GetValue(Alnovia_CornerRadius_1Property); }
            set { SetValue(Alnovia_CornerRadius_1Property, value); }
        }
        public bool Alnovia_TextBoxIsEnabled_1
        {
            get { return (bool)GetValue(Alnovia_TextBoxIsEnabled_1Property); }
            set { SetValue(Alnovia_TextBoxIsEnabled_1Property, value); }
        }
    }
}
