/*
 * Sealed internal class whose only member is a static read-only null field.
 */
namespace SyneLin.WsBase;

internal sealed class AssistantScope
{
        #region

        protected internal static readonly AssistantScope activeVariable = null;

        #endregion
}
