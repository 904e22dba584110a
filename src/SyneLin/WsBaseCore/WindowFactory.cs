/*
 * Sealed class whose single internal static self-typed field has no initializer, so it reads null.
 */
using System.Diagnostics.CodeAnalysis;
using System.Net.NetworkInformation;
using System.Security;

namespace SyneLin.WsBaseCore
{
    internal sealed class WindowFactory
    {
        internal static readonly WindowFactory queryDisposed;
    }
}
