using System;
using IdeaCapacityPredictorMLSamplesGenerator.Commands;
using IdeaCapacityPredictorMLSamplesGenerator.Configuration;
using IdeaCapacityPredictorMLSamplesGenerator.Infrastructure;
using Microsoft.Extensions.DependencyInjection;
using PrideZa.Diagnostics;

namespace IdeaCapacityPredictorMLSamplesGenerator
{
    // The program's start, missing from the part: parses the `generate` options that ShowHelp
    // prints, opens the log (LocalAppData/PrideZa/Logs, and the console), builds the container and
    // runs GenerateSamplesCommand.
    internal partial class Program
    {
        static int Main(string[] args)
        {
            var options = Parse(args);
            if (options == null)
            {
                ShowHelp();
                return (int)GenerateSamplesCommand.ExitCode.InvalidArguments;
            }

            using (IdeaDiagnostics.Init("IdeaCapacityPredictorMLSamplesGenerator.log", true, null, false, "IdeaCapacityPredictorMLSamplesGenerator", "mlsamplesgenerator"))
            using (var provider = DiContainerBootstrapper.BuildServiceProvider(options))
            {
                return provider.GetRequiredService<GenerateSamplesCommand>().ExecuteAsync().GetAwaiter().GetResult();
            }
        }

        static GeneratorOptions Parse(string[] args)
        {
            if (args.Length == 0 || args[0] != "generate")
                return null;
            var options = new GeneratorOptions();
            for (int i = 1; i < args.Length; i++)
            {
                string value = i + 1 < args.Length ? args[i + 1] : null;
                switch (args[i])
                {
                    case "--input": case "-i": options.InputFile = value; i++; break;
                    case "--output": case "-o": options.OutputDirectory = value; i++; break;
                    case "--variants": case "-n":
                        if (!int.TryParse(value, out int count)) return null;
                        options.VariantsCount = count; i++; break;
                    case "--connection-id": case "-c":
                        if (!Guid.TryParse(value, out Guid id)) return null;
                        options.ConnectionId = id; i++; break;
                    case "--verbose": case "-v": options.Verbose = true; break;
                    case "--log-level": options.LogLevel = value; i++; break;
                    default: return null;
                }
            }
            // input, output and variants are required
            if (string.IsNullOrEmpty(options.InputFile) || string.IsNullOrEmpty(options.OutputDirectory) || options.VariantsCount <= 0)
                return null;
            return options;
        }
    }
}
