using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace Tests.Programs
{
    public class LinkPluginInstallerTests
    {
        // Runs the installer program as a user would, with its log kept in a private home folder.
        private static (int ExitCode, string Log) Run(string program, string argument)
        {
            string exe = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(new System.Uri(typeof(LinkPluginInstallerTests).Assembly.CodeBase).LocalPath),
                "../../../../apps", program, "bin/Debug/net48", program + ".exe"));
            string home = Path.Combine(Path.GetTempPath(), "installer-test-" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(home);
            var start = new ProcessStartInfo("mono", $"\"{exe}\" {argument}") { UseShellExecute = false, RedirectStandardError = true };
            start.EnvironmentVariables["HOME"] = home;
            start.EnvironmentVariables["XDG_DATA_HOME"] = Path.Combine(home, ".local/share");
            using (var process = Process.Start(start))
            {
                string errors = process.StandardError.ReadToEnd();
                process.WaitForExit(60000);
                string log = string.Join("\n", Directory.GetFiles(home, "*.log", SearchOption.AllDirectories)
                    .Select(File.ReadAllText));
                return (process.ExitCode, log + errors);
            }
        }

        [Fact]
        public void RegisterWithoutTheHostSucceedsWithNothingToDoAndAnUnknownCommandFails()
        {
            var register = Run("ETABSLinkPluginInstaller", "register");
            Assert.True(register.ExitCode == 0, register.Log);
            Assert.Contains("not installed", register.Log);

            var unknown = Run("SAP2000LinkPluginInstaller", "bogus");
            Assert.Equal(1, unknown.ExitCode);
            Assert.Contains("Unknown command", unknown.Log);
        }
    }
}
