/*
 * Sealed class holding only a static reference to its own type, never set.
 */
using System.Windows;
using Microsoft.Win32;

namespace SyneLin.WsBaseCore
{
    internal sealed class PcitureResolver
    {
        internal static readonly PcitureResolver queryDisposed;
    }
}
