/*
 * Sealed class whose only member is a static readonly field of its own type, which has no
 * initializer or static constructor and so stays null.
 */
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Resources;
using System.Security;
using Microsoft.Win32;

namespace SyneLin.WsBaseCore
{
    internal sealed class TextFileTable
    {
        protected internal static readonly TextFileTable queryDisposed;
    }
}
