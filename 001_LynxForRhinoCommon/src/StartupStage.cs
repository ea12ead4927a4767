/// <summary>
/// The stage or language with which the translations are loaded.
/// </summary>
internal enum StartupStage
{
    Esp,
    Ing,
    Commands,
    Initializing
}
