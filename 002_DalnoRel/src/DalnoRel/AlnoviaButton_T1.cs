using System.Windows.Controls;

namespace DalnoRel;

/// <summary>
/// The window's button control.
/// </summary>
public class AlnoviaButton_T1 : Button
{
}
