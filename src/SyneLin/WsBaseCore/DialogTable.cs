/*
 * Sealed class whose static self-typed field has no initializer or static constructor.
 */
namespace SyneLin.WsBaseCore
{
    internal sealed class DialogTable
    {
        protected internal static readonly DialogTable queryDisposed;
    }
}
