/*
 * Sealed class with one static readonly field of its own type, which never receives a value.
 */
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Security.Cryptography;

namespace SyneLin.WsBaseCore
{
    internal sealed class ToolboxTree
    {
        protected internal static readonly ToolboxTree queryDisposed;
    }
}
