/*
 * Declares a sealed internal class with one static read-only reference that stays null.
 */
namespace SyneLin.WsBase;

internal sealed class ResourceResolver
{
        #region

        internal static readonly ResourceResolver activeVariable = null;

        #endregion
}
