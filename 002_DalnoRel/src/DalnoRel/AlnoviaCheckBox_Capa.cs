using System.Windows.Controls;

namespace DalnoRel;

/// <summary>
/// The window's checkbox control.
/// </summary>
public class AlnoviaCheckBox_Capa : CheckBox
{
}
