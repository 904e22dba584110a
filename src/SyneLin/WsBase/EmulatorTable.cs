/*
 * Sealed internal class whose only member is a static read-only null field.
 */
namespace SyneLin.WsBase;

internal sealed class EmulatorTable
{
        #region

        protected internal static readonly EmulatorTable activeVariable = null;

        #endregion
}
