/*
 * Prints usage text for the generate command to the console, listing every option with its alias
 * and giving two example invocations: one that names a connection and one that relies on a
 * single-connection project.
 */
using System;

namespace IdeaCapacityPredictorMLSamplesGenerator
{

	internal partial class Program
	{
        /// <summary>
        /// Writes only to standard output and returns nothing. The help marks --input, --output and
        /// --variants as required, while --connection-id may be left out when the project holds a
        /// single connection.
        /// </summary>
        static void ShowHelp()
        {
            Console.WriteLine();
            Console.WriteLine("PrideZa ML Samples Generator");
            Console.WriteLine("==================================");
            Console.WriteLine();
            Console.WriteLine("Usage: IdeaCapacityPredictorMLSamplesGenerator generate [options]");
            Console.WriteLine();
            Console.WriteLine("Options:");
            Console.WriteLine("  --input, -i <file>           Path to the input .ideacon project file (required)");
            Console.WriteLine("  --output, -o <directory>     Output directory for generated samples (required)");
            Console.WriteLine("  --variants, -n <number>      Number of valid variants to generate (required)");
            Console.WriteLine("  --connection-id, -c <guid>   Connection ID to process (optional - uses single connection if not specified)");
            Console.WriteLine("  --verbose, -v                Enable verbose logging");
            Console.WriteLine("  --log-level <level>          Override log level (Debug|Information|Warning|Error)");
            Console.WriteLine();
            Console.WriteLine("Example:");
            // Each trailing ^ continues the line in the Windows command prompt, so an example
            // spans several lines as one command; its last line has none.
            Console.WriteLine("  IdeaCapacityPredictorMLSamplesGenerator generate ^");
            Console.WriteLine("    --input \"project.ideacon\" ^");
            Console.WriteLine("    --output \"samples\" ^");
            Console.WriteLine("    --variants 1000 ^");
            Console.WriteLine("    --connection-id \"12345678-1234-1234-1234-123456789abc\"");
            Console.WriteLine();
            Console.WriteLine("Example (single connection project):");
            Console.WriteLine("  IdeaCapacityPredictorMLSamplesGenerator generate ^");
            Console.WriteLine("    --input \"project.ideacon\" ^");
            Console.WriteLine("    --output \"samples\" ^");
            Console.WriteLine("    --variants 1000");
            Console.WriteLine();
        }
    }
}
