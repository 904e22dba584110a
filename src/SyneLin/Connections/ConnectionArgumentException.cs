using System;

namespace SyneLin.Connections
{
    /// <summary>A connection operation got input it cannot work with.</summary>
    [Serializable]
    public class ConnectionArgumentException : ConnectionCmdException
    {
        public ConnectionArgumentException(string message)
            : base(message)
        {
        }
    }
}
