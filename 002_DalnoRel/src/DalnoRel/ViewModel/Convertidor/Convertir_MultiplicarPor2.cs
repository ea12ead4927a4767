/*
 * One-way WPF converter that parses the bound value's text as a double using the current culture
 * and doubles it, so 12.5 becomes 25; ConvertBack is unsupported.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace DalnoRel.ViewModel.Convertidor
{
    class Convertir_MultiplicarPor2 : IValueConverter
    {
        object IValueConverter.Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return System.Convert.ToDouble(value.ToString()) * 2;
        }


        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
