/*
 * Sealed internal class whose only member is a static read-only null field.
 */
namespace SyneLin.WsBase;

internal sealed class ServerSet
{
        #region

        protected internal static readonly ServerSet activeVariable = null;

        #endregion
}
