/*
 * Sealed class with one static self-typed field that has no initializer.
 */
using System.Diagnostics.Eventing.Reader;
using System.Windows;

namespace SyneLin.WsBaseCore
{
    internal sealed class ConfigHelper
    {
        protected internal static readonly ConfigHelper queryDisposed;
    }
}
