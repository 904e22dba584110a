/*
 * Sealed class with a single internal static field of its own type, null.
 */
using System.ComponentModel.Design;

namespace SyneLin.WsBaseCore
{
    internal sealed class FormLoader
    {
        internal static readonly FormLoader queryDisposed;
    }
}
