using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace Tests.Programs
{
    public class EpwSupportConsoleTests
    {
        // The program as a user starts it, with no arguments and with a model file: the provider
        // assembly is not here, so each import fails with Main's exit code -1 (255 under Mono) and is logged.
        [Fact]
        public void WithoutTheProviderAssemblyTheImportFailsAndIsLogged()
        {
            string exe = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(new System.Uri(typeof(EpwSupportConsoleTests).Assembly.CodeBase).LocalPath),
                "../../../../apps/EpwSupportConsole/bin/Debug/net48/EpwSupportConsole.exe"));
            string home = Path.Combine(Path.GetTempPath(), "epw-test-" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(home);
            string model = Path.Combine(home, "model.epw");
            File.WriteAllText(model, "");
            foreach (string argument in new[] { "", $"\"{model}\"" })
            {
                var start = new ProcessStartInfo("mono", $"\"{exe}\" {argument}") { UseShellExecute = false, RedirectStandardError = true };
                start.EnvironmentVariables["HOME"] = home;
                start.EnvironmentVariables["XDG_DATA_HOME"] = Path.Combine(home, ".local/share");
                using (var process = Process.Start(start))
                {
                    string errors = process.StandardError.ReadToEnd();
                    process.WaitForExit(60000);
                    Assert.True(process.ExitCode == 255, process.ExitCode + "\n" + errors);
                }
            }
            string log = string.Join("\n", Directory.GetFiles(home, "EpwSupportConsole.log", SearchOption.AllDirectories).Select(File.ReadAllText));
            Assert.Equal(2, log.Split('\n').Count(line => line.Contains("[ERR] epwsupportconsole: Cannot generate model")));
            Assert.Contains("args=" + model, log);
            Assert.Contains("'CI.EpwSupportProvider'", log);
        }
    }
}
