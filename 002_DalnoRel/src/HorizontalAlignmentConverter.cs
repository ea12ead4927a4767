/*
 * Maps a numeric value below 0.5 to Right and 0.5 or above to Left, so 0.3 gives Right and 0.7
 * gives Left; ConvertBack applies the same mapping to its incoming value.
 */
using System;
using System.Windows;
using System.Windows.Data;

class HorizontalAlignmentConverter : IValueConverter
{
    object IValueConverter.Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        if (System.Convert.ToDouble(value.ToString()) < 0.5)
        {
            return HorizontalAlignment.Right;
        }

        return HorizontalAlignment.Left;
    }

    object IValueConverter.ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        if (System.Convert.ToDouble(value.ToString()) < 0.5)
        {
            return HorizontalAlignment.Right;
        }

        return HorizontalAlignment.Left;
    }
}
