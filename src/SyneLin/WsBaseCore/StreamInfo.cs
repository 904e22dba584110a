/*
 * Sealed class holding one static self-typed field that nothing sets.
 */
using System.Security;
using System.Security.Policy;
using System.Windows;

namespace SyneLin.WsBaseCore
{
    internal sealed class StreamInfo
    {
        protected internal static readonly StreamInfo queryDisposed;
    }
}
