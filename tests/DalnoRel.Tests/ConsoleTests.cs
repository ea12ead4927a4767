using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using GalneRa.Constants;
using LanriRen.AlnoviaConsoles.AlnoviaConsoleCommandWPF.Initializer;
using Xunit;

public class ConsoleTests
{
    // The console runs the command whose key equals the first tag of the typed line; the plug-in
    // router asks for the request commands by their exact names.
    [Fact]
    public void ConsoleCommands_RegisteredUnderTheKeysTheConsoleAndRouterUse()
    {
        var keys = new CommandsInitializer().Commands.Concat(new CommandsBasicInitializer().Commands).Select(c => c.GetKey()).ToList();
        Assert.Equal(new[] { "screencapture", "version", "lynx.solar.cspd.addpoint", "lynx.solar.cspd.addpolyline", "lynx.solar.cspd.addpolygon",
            "lyUpdateSun", "lyShadowAnalysisLD", "lyViewCaptureLynxToRhino", "lyViewCaptureRhinoToLynx", "cls", "fontsize", "help", "r", "rp" }, keys);
        Assert.Equal("lynx.solar.cspd.addpoint", KeyHelper.SplitTags("lynx.Solar.cspd.addpoint 45, 45")[0]);
    }

    // The comma separates the typed values, so a point is their decimal mark whatever the culture.
    [Fact]
    public void AddPoint_ReadsDecimalPointsInAnyCulture()
    {
        CultureInfo culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("es-ES");
        try
        {
            var command = new AddPointCommand { Parameters = new List<string> { "12.5", "30" } };
            typeof(AddPointCommand).GetMethod("SetParameters", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(command, null);
            Assert.Equal(new List<double> { 12.5, 30 }, typeof(AddPointCommand).GetField("parameters", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(command));
        }
        finally { CultureInfo.CurrentCulture = culture; }
    }

    // The window loads the console texts at start (RuntimeSetup for the linked console,
    // CommandMessages for the app's commands), so result lines read as text, not keys.
    [Fact]
    public void ConsoleMessages_ReadAsTextForEachState()
    {
        DalnoRel.RuntimeSetup.Initialize();
        CommandMessages.Initialize(Language.English);
        Assert.Equal("addpoint command finished successfully", Messages.FormatCommandResult("addpoint", ECommandState.Success));
        Assert.Equal("error in addpoint command", Messages.FormatCommandResult("addpoint", ECommandState.Failure));
        Assert.Equal("unknown command. Type help and [Enter]", Messages.Translate(TranslationStore.ETranslation.Comando_Desconocido_EscribeAyudaYPulsaEnter));
        Assert.Equal("lySaveFile command cancelled by user", CommandMessages.TranslateWithState(Translator.ETranslation.lySaveFile, ECommandState.Cancel));
        Assert.Equal("lyImportFile: incorrect parameters", CommandMessages.TranslateWithState(Translator.ETranslation.lyImportFile, ECommandState.IncorrectParameter));
        Assert.Equal("processing...", CommandMessages.TranslateWithState(Translator.ETranslation.lyExportImage, ECommandState.Processing));
        Assert.Null(CommandMessages.TranslateWithState(Translator.ETranslation.lyReset, ECommandState.Nothing));
    }

    // OnClosed saves the last appearance file named through Save as / Import, and the next start
    // loads the appearance from it.
    [Fact]
    public void AppConfigSave_KeepsTheLastAppearanceFile()
    {
        string old = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME"), dir = Directory.CreateTempSubdirectory().FullName;
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", dir);
        try
        {
            string path = Path.Combine(AppConfig.AppearancesFolder, "mine.lynxui");
            AppConfig.SetLastFilePath(path);
            AppConfig.Save();
            Assert.Equal(path, File.ReadAllText(Path.Combine(AppConfig.UserDirectory, "settings.txt")));
            Assert.Equal(path, AppConfig.GetAppearanceFilePath());
        }
        finally { Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", old); Directory.Delete(dir, true); }
    }
}
