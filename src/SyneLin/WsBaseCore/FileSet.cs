/*
 * Sealed class holding a single static self-typed field, left null.
 */
using System.Windows;

namespace SyneLin.WsBaseCore
{
    internal sealed class FileSet
    {
        protected internal static readonly FileSet queryDisposed;
    }
}
