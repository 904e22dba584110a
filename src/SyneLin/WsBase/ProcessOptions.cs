/*
 * Internal sealed type holding nothing but a static read-only field set to null.
 */
namespace SyneLin.WsBase;

internal sealed class ProcessOptions
{
        #region

        protected internal static readonly ProcessOptions activeVariable = null;

        #endregion
}
