using System;
using System.Diagnostics;
using System.IO;

/// <summary>
/// A temporary folder as the user's application data (XDG_CONFIG_HOME), where the plug-in and the
/// app exchange files. StartApp runs a process named like the desktop app, which stands in for it
/// since the WPF app cannot run here.
/// </summary>
sealed class ExchangeFolder : IDisposable
{
    readonly string config = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
    Process app;

    public string Path { get; } = Directory.CreateTempSubdirectory().FullName;

    public ExchangeFolder() => Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path);

    public void StartApp(int seconds)
    {
        string exe = System.IO.Path.Combine(Directory.CreateDirectory(System.IO.Path.Combine(Path, "bin")).FullName, "DalnoRel");
        if (!File.Exists(exe)) File.Copy("/bin/sleep", exe);
        app = Process.Start(exe, seconds.ToString());
    }

    public void Dispose()
    {
        app?.Kill();
        app?.WaitForExit();
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", config);
        Directory.Delete(Path, true);
    }
}
