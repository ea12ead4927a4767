/*
 * One-way WPF converter returning twice the bound angle's distance below 90, so 60 gives 60, 90
 * gives 0 and 0 gives 180; ConvertBack throws NotSupportedException.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace DalnoRel.ViewModel.Convertidor
{
    class ConvertirAnguloBetaDSPC : IValueConverter
    {
        object IValueConverter.Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (90 - System.Convert.ToDouble(value.ToString())) * 2;
        }

        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
