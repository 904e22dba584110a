/*
 * Sealed class whose only member is an internal static readonly field of its own type, which stays
 * null.
 */
using System.Diagnostics.CodeAnalysis;
using System.Security;
using System.Security.Policy;
using System.Windows;

namespace SyneLin.WsBaseCore
{
    internal sealed class SolutionStack
    {
        internal static readonly SolutionStack queryDisposed;
    }
}
