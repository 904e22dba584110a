/*
 * Declares a sealed internal class with one static read-only reference that stays null.
 */
namespace SyneLin.WsBase;

internal sealed class XmlFileLoader
{
        #region

        protected internal static readonly XmlFileLoader activeVariable = null;

        #endregion
}
