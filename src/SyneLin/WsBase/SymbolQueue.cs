/*
 * Sealed internal class whose only member is a static read-only null field.
 */
namespace SyneLin.WsBase;

internal sealed class SymbolQueue
{
        #region

        protected internal static readonly SymbolQueue activeVariable = null;

        #endregion
}
