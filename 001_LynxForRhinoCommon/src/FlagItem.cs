using Rhino;


/// <summary>
/// Labelled boolean value item.
/// </summary>
internal class FlagItem : ItemBase
{
    // Getters and Setters
    private bool flag;
    public bool Flag { get => flag; set => flag = value; }



}
