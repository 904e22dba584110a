/*
 * Sealed class holding a single internal static field of its own type, which stays null.
 */
using System.Diagnostics.CodeAnalysis;
using System.Resources;
using System.Windows;

namespace SyneLin.WsBaseCore
{
    internal sealed class SelectionCollection
    {
        internal static readonly SelectionCollection queryDisposed;
    }
}
