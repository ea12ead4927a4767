/*
 * One-way WPF converter that maps a value whose text is exactly "Transparent" (case-sensitive) to
 * Hidden and anything else to Visible; ConvertBack throws.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace DalnoRel.ViewModel.Convertidor
{
    class ValorCheckBoxFondoUsuarioAVisibilidad : IValueConverter
    {
        object IValueConverter.Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value.ToString() == "Transparent")
            {
                // Hidden rather than Collapsed, so the element keeps its layout space while
                // invisible.
                return Visibility.Hidden;
            }
            else
            {
                return Visibility.Visible;
            }
        }

        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

    }
}
