/*
 * Sealed class whose sole member is a static self-typed field that stays null.
 */
using System.Diagnostics.CodeAnalysis;

namespace SyneLin.WsBaseCore
{
    internal sealed class DirectoryService
    {
        protected internal static readonly DirectoryService queryDisposed;
    }
}
