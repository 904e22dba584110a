/*
 * Sealed class holding one static reference to its own type, left null.
 */
using System.Windows.Threading;

namespace SyneLin.WsBaseCore
{
    internal sealed class FunctionOptions
    {
        protected internal static readonly FunctionOptions queryDisposed;
    }
}
