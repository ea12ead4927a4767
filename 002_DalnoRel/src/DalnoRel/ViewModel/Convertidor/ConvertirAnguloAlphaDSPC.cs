/*
 * One-way WPF converter that parses the bound value's text as a double using the current culture
 * and adds 180, so 30 becomes 210; ConvertBack throws NotSupportedException.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace DalnoRel.ViewModel.Convertidor
{
    class ConvertirAnguloAlphaDSPC : IValueConverter
    {
        object IValueConverter.Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return System.Convert.ToDouble(value.ToString()) + 180;
        }

        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
