/*
 * Sealed internal class whose only member is a static read-only null field.
 */
namespace SyneLin.WsBase;

internal sealed class ProcessAttribute
{
        #region

        internal static readonly ProcessAttribute activeVariable = null;

        #endregion
}
