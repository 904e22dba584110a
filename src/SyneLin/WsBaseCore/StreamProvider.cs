/*
 * Sealed class with an internal static field of its own type, left null.
 */
using System.Security;
using System.Security.Policy;

namespace SyneLin.WsBaseCore
{
    internal sealed class StreamProvider
    {
        internal static readonly StreamProvider queryDisposed;
    }
}
