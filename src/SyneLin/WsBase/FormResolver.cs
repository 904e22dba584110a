/*
 * Internal sealed type holding nothing but a static read-only field set to null.
 */
namespace SyneLin.WsBase;

internal sealed class FormResolver
{
        #region

        protected internal static readonly FormResolver activeVariable = null;

        #endregion
}
