/*
 * Sealed class with no instance state; its single static read-only field stays null.
 */
namespace SyneLin.WsBase;

internal sealed class TemplateTable
{
        #region

        protected internal static readonly TemplateTable activeVariable = null;

        #endregion
}
