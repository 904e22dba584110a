/*
 * Sealed class containing one static readonly self-typed field that reads null.
 */
using System.Security;
using System.Security.Policy;

namespace SyneLin.WsBaseCore
{
    internal sealed class SolutionAttribute
    {
        protected internal static readonly SolutionAttribute queryDisposed;
    }
}
