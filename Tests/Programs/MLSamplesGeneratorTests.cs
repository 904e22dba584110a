using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace Tests.Programs
{
    public class MLSamplesGeneratorTests
    {
        // Runs the program as a user would, with its log kept in a private home folder.
        private static (int ExitCode, string Output, string Log) Run(string home, string arguments)
        {
            string exe = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(new System.Uri(typeof(MLSamplesGeneratorTests).Assembly.CodeBase).LocalPath),
                "../../../../apps/IdeaCapacityPredictorMLSamplesGenerator/bin/Debug/net48/IdeaCapacityPredictorMLSamplesGenerator.exe"));
            var start = new ProcessStartInfo("mono", $"\"{exe}\" {arguments}") { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true, WorkingDirectory = home };
            start.EnvironmentVariables["HOME"] = home;
            start.EnvironmentVariables["XDG_DATA_HOME"] = Path.Combine(home, ".local/share");
            using (var process = Process.Start(start))
            {
                var errors = process.StandardError.ReadToEndAsync();
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit(60000);
                string log = string.Join("\n", Directory.GetFiles(home, "*.log", SearchOption.AllDirectories).Select(File.ReadAllText));
                return (process.ExitCode, output, log + errors.Result);
            }
        }

        // No arguments prints the help; a missing input file is exit 2; an existing file creates the
        // output folder and reaches the connection project service, which refuses (no engine here):
        // exit 5 with the reason logged.
        [Fact]
        public void HelpMissingInputAndTheRefusedProjectEndWithTheCommandsExitCodes()
        {
            string home = Path.Combine(Path.GetTempPath(), "mlsamples-test-" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(home);

            var help = Run(home, "");
            Assert.Equal(1, help.ExitCode);
            Assert.Contains("Usage: IdeaCapacityPredictorMLSamplesGenerator generate", help.Output);

            var missing = Run(home, "generate -i missing.ideaCon -o OUT -n 3");
            Assert.True(missing.ExitCode == 2, missing.Log);
            Assert.Contains("Input file not found: missing.ideaCon", missing.Log);

            File.WriteAllText(Path.Combine(home, "project.ideaCon"), "not a project");
            var refused = Run(home, "generate -i project.ideaCon -o OUT -n 3");
            Assert.True(refused.ExitCode == 5, refused.Log);
            Assert.True(Directory.Exists(Path.Combine(home, "OUT")));
            Assert.Contains("NotSupportedException: The connection engine is not in the repository", refused.Log);
        }
    }
}
