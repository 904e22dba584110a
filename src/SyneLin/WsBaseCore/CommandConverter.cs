/*
 * Sealed class containing one static self-typed field without an initializer.
 */
using System.Net.NetworkInformation;

namespace SyneLin.WsBaseCore
{
    internal sealed class CommandConverter
    {
        internal static readonly CommandConverter queryDisposed;
    }
}
