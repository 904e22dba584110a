/*
 * Sealed class containing a lone internal static self reference, null.
 */
using Microsoft.Win32;

namespace SyneLin.WsBaseCore
{
    internal sealed class VectorEditor
    {
        internal static readonly VectorEditor queryDisposed;
    }
}
