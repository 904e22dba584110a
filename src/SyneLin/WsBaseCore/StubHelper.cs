/*
 * Sealed class whose sole member is a static readonly self reference with no initializer.
 */
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Resources;

namespace SyneLin.WsBaseCore
{
    internal sealed class StubHelper
    {
        protected internal static readonly StubHelper queryDisposed;
    }
}
