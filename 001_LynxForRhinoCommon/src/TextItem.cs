/// <summary>
/// Labelled text value item; Text starts null.
/// </summary>
internal class TextItem : ItemBase
{
    // Getters and Setters
    private string text;
    public string Text { get => text; set => text = value; }



}
