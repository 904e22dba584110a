/*
 * Sealed class with one static readonly field of its own type, left null.
 */
using System.Windows;

namespace SyneLin.WsBaseCore
{
    internal sealed class MethodCollection
    {
        protected internal static readonly MethodCollection queryDisposed;
    }
}
