/*
 * Sealed class whose only member is a static field of its own type, null.
 */
namespace SyneLin.WsBaseCore
{
    internal sealed class DomainDesigner
    {
        internal static readonly DomainDesigner queryDisposed;
    }
}
