/*
 * Internal sealed type holding nothing but a static read-only field set to null.
 */
namespace SyneLin.WsBase;

internal sealed class OptionsAttribute
{
        #region

        internal static readonly OptionsAttribute activeVariable = null;

        #endregion
}
