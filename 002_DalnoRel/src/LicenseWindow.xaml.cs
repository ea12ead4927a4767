/*
 * Fetches the main window's LicenciaUsuario_TextBlock_View element as a TextBlock once, on first
 * use.
 */
using System.Windows;
using System.Windows.Controls;

internal class LicenseWindow : Window
{
    public static TextBlock LicenseUserTextBlock = (TextBlock)Application.Current.MainWindow.FindName("LicenciaUsuario_TextBlock_View");
}
