/*
 * Sealed class with only a static field of its own type, left at null.
 */
using System.Diagnostics.CodeAnalysis;

namespace SyneLin.WsBaseCore
{
    internal sealed class ComponentSettings
    {
        internal static readonly ComponentSettings queryDisposed;
    }
}
