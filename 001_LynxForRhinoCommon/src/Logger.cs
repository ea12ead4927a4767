using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using GalneRa.Constants;

/// <summary>
/// Debug logger.
/// </summary>
internal class Logger : LoggerBase
{
	/// <summary>
	/// Logged entries.
	/// </summary>
	public StringBuilder LogBuffer { get; private set; }

	/// <summary>
	/// Single instance.
	/// </summary>
	protected static Logger instance;

	/// <summary>
	/// Initializes a new instance of the <see cref="Logger"/> class.
	/// </summary>
	protected Logger()
	{
		LogBuffer = new StringBuilder();
	}

	/// <summary>
	/// Gets the single instance.
	/// </summary>
	/// <returns>The logger.</returns>
	public static Logger GetInstance()
	{
		// Created on first use. Every static Log method shares this instance and its buffer.
		if (instance == null)
			instance = new Logger();
		return instance;
	}

	/// <summary>
	/// Writes an entry when a debugger is attached.
	/// </summary>
	/// <param name="level">The level.</param>
	/// <param name="message">The message.</param>
	public void WriteEntry(ELogLevel level, string message)
	{
		// Without an attached debugger nothing is buffered or printed, so SaveLogFile then writes
		// only the timestamp.
		if (Debugger.IsAttached == false) return;
		// Example: Warning with "x" gives "WARNING: x".
		string record = $"{$"{level}".ToUpper()}: {message}";
		LogBuffer.AppendLine(record);
		Console.WriteLine(record);
	}

	/// <summary>
	/// Gets the logged text.
	/// </summary>
	/// <param name="level">The level.</param>
	/// <returns>The logged text.</returns>
	public string GetLog(ELogLevel level)
	{
		// Every buffered entry is returned, whatever level is passed.
		return LogBuffer.ToString();
	}

	/// <summary>
	/// Logs a debug message.
	/// </summary>
	/// <param name="message">The message.</param>
	public static void LogDebug(string message)
	{
		Logger.GetInstance().WriteEntry(ELogLevel.Debug, message);
	}

	/// <summary>
	/// Logs an info message.
	/// </summary>
	/// <param name="message">The message.</param>
	public static void LogInfo(string message)
	{
		Logger.GetInstance().WriteEntry(ELogLevel.Info, message);
	}

	/// <summary>
	/// Logs a warning.
	/// </summary>
	/// <param name="message">The message.</param>
	public static void LogWarning(string message)
	{
		Logger.GetInstance().WriteEntry(ELogLevel.Warning, message);
	}

	/// <summary>
	/// Logs an error.
	/// </summary>
	/// <param name="message">The message.</param>
	public static void LogError(string message)
	{
		Logger.GetInstance().WriteEntry(ELogLevel.Error, message);
	}

	/// <summary>
	/// Saves the log to a file.
	/// </summary>
	public static void SaveLogFile()
	{
		// The name is relative, so the file lands in the current directory and replaces any
		// earlier log.
		using (FileStream file = File.Create("logs.txt"))
		using (TextWriter tw = new StreamWriter(file))
		{
			tw.WriteLine(DateTime.Now);
			tw.WriteLine(Logger.GetInstance().GetLog(ELogLevel.All));
		}
	}
}
