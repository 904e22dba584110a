/*
 * Sealed class holding one internal static reference to itself, never assigned.
 */
using System.Windows.Controls;

namespace SyneLin.WsBaseCore
{
    internal sealed class DatabaseType
    {
        internal static readonly DatabaseType queryDisposed;
    }
}
