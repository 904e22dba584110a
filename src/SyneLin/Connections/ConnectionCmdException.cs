using System;

namespace SyneLin.Connections
{
    /// <summary>A connection operation (command) failed.</summary>
    [Serializable]
    public class ConnectionCmdException : Exception
    {
        public ConnectionCmdException(string message)
            : base(message)
        {
        }

        public ConnectionCmdException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
