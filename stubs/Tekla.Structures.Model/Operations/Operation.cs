// Stands in for the Tekla Structures API's operations (host program's API, not rebuilt): the prompt
// line of the program's window; what was shown is kept in Prompts.
using System.Collections.Generic;

namespace Tekla.Structures.Model.Operations
{
    public static class Operation
    {
        public static List<string> Prompts { get; } = new List<string>();

        /// <summary>Shows the message on the prompt line; true once it is shown.</summary>
        public static bool DisplayPrompt(string message)
        {
            Prompts.Add(message);
            return true;
        }
    }
}
