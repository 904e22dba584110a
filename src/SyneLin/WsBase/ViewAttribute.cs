/*
 * Sealed internal class whose only member is a static read-only null field.
 */
namespace SyneLin.WsBase;

internal sealed class ViewAttribute
{
        #region

        internal static readonly ViewAttribute activeVariable = null;

        #endregion
}
