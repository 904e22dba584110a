/*
 * Sealed class with one static readonly field of its own type, unassigned.
 */
using System.Windows.Controls.Primitives;

namespace SyneLin.WsBaseCore
{
    internal sealed class DirectorySerializer
    {
        protected internal static readonly DirectorySerializer queryDisposed;
    }
}
