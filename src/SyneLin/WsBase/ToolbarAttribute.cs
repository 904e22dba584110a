/*
 * Sealed internal class whose only member is a static read-only null field.
 */
namespace SyneLin.WsBase;

internal sealed class ToolbarAttribute
{
        #region

        protected internal static readonly ToolbarAttribute activeVariable = null;

        #endregion
}
