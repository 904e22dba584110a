/*
 * Internal sealed type holding nothing but a static read-only field set to null.
 */
namespace SyneLin.WsBase;

internal sealed class DialogResolver
{
        #region

        internal static readonly DialogResolver activeVariable = null;

        #endregion
}
