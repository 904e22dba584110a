/*
 * Sealed class containing one internal static field of its own type, null.
 */
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;

namespace SyneLin.WsBaseCore
{
    internal sealed class IconType
    {
        internal static readonly IconType queryDisposed;
    }
}
