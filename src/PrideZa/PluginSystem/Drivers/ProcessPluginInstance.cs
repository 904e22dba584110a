using System.Diagnostics;
using System.Threading.Tasks;

namespace PrideZa.PluginSystem.Drivers;

/// <summary>
/// A plugin running as an operating system process.
/// </summary>
internal class ProcessPluginInstance : IPluginInstance
{
    private readonly TaskCompletionSource<bool> _exited = new();

    public Task<bool> Exited => _exited.Task;

    /// <summary>
    /// Starts the program with the host port and the session id as its arguments.
    /// </summary>
    public ProcessPluginInstance(string fileName, string arguments, PluginStartInfo startInfo)
    {
        var process = new Process
        {
            StartInfo = new ProcessStartInfo(fileName, $"{arguments} {startInfo.Port} {startInfo.SessionId}".TrimStart())
            {
                UseShellExecute = false
            },
            EnableRaisingEvents = true
        };
        process.Exited += (_, _) => _exited.TrySetResult(process.ExitCode == 0);
        process.Start();
    }
}
