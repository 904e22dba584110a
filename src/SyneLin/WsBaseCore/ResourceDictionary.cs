/*
 * Sealed class whose only member is a static readonly self-typed field that no code assigns.
 */
using System.Diagnostics.CodeAnalysis;
using System.Resources;
using System.Windows;

namespace SyneLin.WsBaseCore
{
    internal sealed class ResourceDictionary
    {
        protected internal static readonly ResourceDictionary queryDisposed;
    }
}
