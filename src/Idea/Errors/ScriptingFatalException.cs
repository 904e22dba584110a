using System;

namespace Idea.Errors
{
    /// <summary>A script command failed in a way that stops the script.</summary>
    [Serializable]
    public class ScriptingFatalException : Exception
    {
        public ScriptingFatalException(string message)
            : base(message)
        {
        }
    }
}
