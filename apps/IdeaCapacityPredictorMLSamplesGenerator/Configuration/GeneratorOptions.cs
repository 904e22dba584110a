/*
 * Holds the settings for one generation run; a null ConnectionId makes the command pick the
 * project's only connection, and strings default to empty.
 */
using System;

namespace IdeaCapacityPredictorMLSamplesGenerator.Configuration
{
    public class GeneratorOptions
    {
        public string InputFile { get; set; } = string.Empty;
        public string OutputDirectory { get; set; } = string.Empty;
        public int VariantsCount { get; set; }
        public Guid? ConnectionId { get; set; }
        public bool Verbose { get; set; }
        public string LogLevel { get; set; } = "Information";
    }
}
