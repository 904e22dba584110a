/*
 * Sealed class whose only member is a static self-typed field that stays null.
 */
namespace SyneLin.WsBaseCore
{
    internal sealed class DatabaseTable
    {
        internal static readonly DatabaseTable queryDisposed;
    }
}
