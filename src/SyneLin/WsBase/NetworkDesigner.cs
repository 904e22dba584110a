/*
 * Sealed internal class whose only member is a static read-only null field.
 */
namespace SyneLin.WsBase;

internal sealed class NetworkDesigner
{
        #region

        protected internal static readonly NetworkDesigner activeVariable = null;

        #endregion
}
