/// <summary>
/// Languages of the console messages.
/// </summary>
internal enum Language
{
    English,
    Spanish
}
