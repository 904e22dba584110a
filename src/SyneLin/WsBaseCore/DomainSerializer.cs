/*
 * Sealed class with a lone static self reference that nothing assigns.
 */
namespace SyneLin.WsBaseCore
{
    internal sealed class DomainSerializer
    {
        protected internal static readonly DomainSerializer queryDisposed;
    }
}
