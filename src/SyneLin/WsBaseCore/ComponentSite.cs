/*
 * Sealed class containing one null static reference to its own type.
 */
using System.ComponentModel.Design;

namespace SyneLin.WsBaseCore
{
    internal sealed class ComponentSite
    {
        internal static readonly ComponentSite queryDisposed;
    }
}
