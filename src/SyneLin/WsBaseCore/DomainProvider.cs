/*
 * Sealed class holding one internal static readonly self-typed field that stays null.
 */
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;

namespace SyneLin.WsBaseCore
{
    internal sealed class DomainProvider
    {
        internal static readonly DomainProvider queryDisposed;
    }
}
