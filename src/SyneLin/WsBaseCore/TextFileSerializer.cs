/*
 * Sealed class with a single static self-typed field that reads null.
 */
using System.Diagnostics.CodeAnalysis;
using System.Security;

namespace SyneLin.WsBaseCore
{
    internal sealed class TextFileSerializer
    {
        internal static readonly TextFileSerializer queryDisposed;
    }
}
