/*
 * Sealed class with one static field of its own type that no code assigns.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;

namespace SyneLin.WsBaseCore
{
    internal sealed class FormDictionary
    {
        protected internal static readonly FormDictionary queryDisposed;
    }
}
