using System.IO.Compression;
using System.Windows;
using DalnoRel.ViewModel.SolarViewModel;
using System.Windows.Threading;
namespace DalnoRel;

/// <summary>
/// MainWindow
/// </summary>
public partial class MainWindow
{
    /// <summary>
    /// Runs from the constructor after InitializeComponent, because the console field is only
    /// assigned once the XAML is loaded.
    /// </summary>
    private void ControlDeUsuario_DSPC_Sombra_ConsolaComando_1_AgregarComandos()
    {
        //Agregar comandos de usuario
        // If the console control is null, no commands are added and no error is raised.
        ControlDeUsuario_ConsolaComando_1_VIEW?.AddCommands(new CommandsInitializer());

    }

}
