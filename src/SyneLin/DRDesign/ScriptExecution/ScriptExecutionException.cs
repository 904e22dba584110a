using System;

namespace SyneLin.DRDesign.ScriptExecution
{
    /// <summary>
    /// Thrown when a design script step cannot go on (for example a reinforcement material of an
    /// unsupported code); it carries only the message.
    /// </summary>
    public class ScriptExecutionException : Exception
    {
        public ScriptExecutionException(string message)
            : base(message)
        {
        }
    }
}
