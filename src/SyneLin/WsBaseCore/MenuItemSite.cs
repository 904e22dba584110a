/*
 * Sealed class whose lone internal static field of its own type stays null.
 */
namespace SyneLin.WsBaseCore
{
    internal sealed class MenuItemSite
    {
        internal static readonly MenuItemSite queryDisposed;
    }
}
