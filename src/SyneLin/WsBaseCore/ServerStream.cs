/*
 * Sealed class whose lone static field of its own type is never assigned.
 */
using System.Security;

namespace SyneLin.WsBaseCore
{
    internal sealed class ServerStream
    {
        protected internal static readonly ServerStream queryDisposed;
    }
}
