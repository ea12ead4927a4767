/// <summary>
/// Base of the loggers.
/// </summary>
internal abstract class LoggerBase
{
}
