/*
 * Looks up the main window's header TextBlock and the "Height" application resource once, on first
 * use.
 */
using System.Windows;
using System.Windows.Controls;

internal class HeaderResources
{
    public static TextBlock HeaderTextBlock = (TextBlock)Application.Current.MainWindow.FindName("UI_Cabecera_View");
    public static double HeaderHeight = (double)Application.Current.Resources["Height"];
}
