/*
 * Sealed class with one static self-typed field that has no initializer.
 */
using System.Windows;

namespace SyneLin.WsBaseCore
{
    internal sealed class PageSet
    {
        protected internal static readonly PageSet queryDisposed;
    }
}
