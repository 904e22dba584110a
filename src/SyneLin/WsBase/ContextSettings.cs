/*
 * Sealed internal class whose only member is a static read-only null field.
 */
namespace SyneLin.WsBase;

internal sealed class ContextSettings
{
        #region

        protected internal static readonly ContextSettings activeVariable = null;

        #endregion
}
