using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace Tests.Programs
{
    public class RstabToIdeaTests
    {
        // The program as a user starts it: the old connection link is refused, the failure is logged
        // between the start and end entries, and the program still ends normally.
        [Fact]
        public void TheOldConnectionLinkIsRefusedAndLogged()
        {
            string exe = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(new System.Uri(typeof(RstabToIdeaTests).Assembly.CodeBase).LocalPath),
                "../../../../apps/RstabToIdea/bin/Debug/net48/RstabToIdea.exe"));
            string home = Path.Combine(Path.GetTempPath(), "rstab-test-" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(home);
            var start = new ProcessStartInfo("mono", $"\"{exe}\" con en") { UseShellExecute = false, RedirectStandardError = true };
            start.EnvironmentVariables["HOME"] = home;
            start.EnvironmentVariables["XDG_DATA_HOME"] = Path.Combine(home, ".local/share");
            using (var process = Process.Start(start))
            {
                string errors = process.StandardError.ReadToEnd();
                process.WaitForExit(60000);
                string log = string.Join("\n", Directory.GetFiles(home, "Rstab.log", SearchOption.AllDirectories).Select(File.ReadAllText));
                Assert.True(process.ExitCode == 0, log + errors);
                int failed = log.IndexOf("RstabToIdea failed");
                Assert.True(failed > log.IndexOf("RstabToIdea - start") && log.IndexOf("RstabToIdea - end") > failed, log + errors);
                Assert.Contains("Old link", log);
            }
        }
    }
}
