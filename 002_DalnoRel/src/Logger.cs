/*
 * Logger kept as one lazily created instance. The static Debug, Info, Warn and Error calls prefix
 * the text with its level, append it to an in-memory buffer and echo it to the console. SaveLog
 * writes the buffer to a file.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;

internal class Logger : LoggerBase
{
	protected static Logger instance;

	public static Logger Get()
	{
		if (instance == null)
		{
			instance = new Logger();
		}

		return instance;
	}

	#region Private members...

	private System.Text.StringBuilder _content;

	#endregion Private members...

	#region Properties...

	public System.Text.StringBuilder Content
	{
		get { return _content; }
		private set { _content = value; }
	}

	#endregion Properties...

	protected Logger()
	{
		this.Content = new System.Text.StringBuilder();
	}

	public void TraceWriteLine(GalneRa.Constants.ELogLevel eTraceLevel, string text)
	{
		// Without an attached debugger the message is dropped entirely, so Content stays empty and
		// SaveLog writes only the timestamp.
		if (!System.Diagnostics.Debugger.IsAttached)
		{
			//Not is attached.
			return;
		}

		// Example: Error("x") is recorded as "ERROR: x".
		string message = eTraceLevel.ToString().ToUpper() + ": " + text;
		this.Content.AppendLine(message);

		//trace insert line break
		Console.WriteLine(message);
	}

	/// <summary>
	/// The level argument is ignored, and the whole buffer is returned.
	/// </summary>
	public string GetContent(GalneRa.Constants.ELogLevel eTraceLevel)
	{
		return this.Content.ToString();
	}

	public static void Debug(string text)
	{
		Logger.Get().TraceWriteLine(GalneRa.Constants.ELogLevel.Debug, text);
	}

	public static void Info(string text)
	{
		Logger.Get().TraceWriteLine(GalneRa.Constants.ELogLevel.Info, text);
	}

	public static void Warn(string text)
	{
		Logger.Get().TraceWriteLine(GalneRa.Constants.ELogLevel.Warning, text);
	}

	public static void Error(string text)
	{
		Logger.Get().TraceWriteLine(GalneRa.Constants.ELogLevel.Error, text);
	}

	public static void SaveLog()
	{
		// File.Create overwrites logs.txt in the current working directory on every save.
		using (FileStream fileStream = File.Create(@"logs.txt"))
		using (TextWriter textWriter = new StreamWriter(fileStream))
		{
			textWriter.WriteLine(DateTime.Now);
			textWriter.WriteLine(Logger.Get().GetContent(GalneRa.Constants.ELogLevel.All));
		}
	}
}
