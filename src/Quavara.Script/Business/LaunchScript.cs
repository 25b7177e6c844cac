using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;

namespace Quavara.Script.Business;

/// <summary>
/// Runs the calculation script on an input workbook; the script writes the output workbook and
/// its log file. The program started is the appSettings entry "CalculationScript" of the
/// program's configuration (App.config): a path, absolute or relative to the program's folder.
/// </summary>
public class LaunchScript
{
    public const string ScriptSetting = "CalculationScript";

    private readonly string _inputFile;
    private readonly string _outputFile;
    private readonly string _logFile;
    private readonly ProcessWindowStyle _windowStyle;
    private readonly bool _createNoWindow;

    /// <param name="createNoWindow">true starts the script without a console window.</param>
    public LaunchScript(string inputFile, string outputFile, string logFile, ProcessWindowStyle windowStyle, bool createNoWindow)
    {
        _inputFile = inputFile;
        _outputFile = outputFile;
        _logFile = logFile;
        _windowStyle = windowStyle;
        _createNoWindow = createNoWindow;
    }

    /// <summary>
    /// Starts the script with the three paths and completes when it has ended. A setting that
    /// names no program makes the start throw.
    /// </summary>
    public async Task StartAsync()
    {
        var script = ConfigurationManager.AppSettings[ScriptSetting] ?? string.Empty;
        var startInfo = new ProcessStartInfo(Path.Combine(AppContext.BaseDirectory, script))
        {
            WindowStyle = _windowStyle,
            CreateNoWindow = _createNoWindow,
            UseShellExecute = false
        };
        startInfo.ArgumentList.Add(Path.GetFullPath(_inputFile));
        startInfo.ArgumentList.Add(Path.GetFullPath(_outputFile));
        startInfo.ArgumentList.Add(Path.GetFullPath(_logFile));

        using var process = Process.Start(startInfo)!;
        await process.WaitForExitAsync();
    }
}
