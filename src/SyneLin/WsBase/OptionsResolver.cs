/*
 * Sealed class with no instance state; its single static read-only field stays null.
 */
namespace SyneLin.WsBase;

internal sealed class OptionsResolver
{
        #region

        internal static readonly OptionsResolver activeVariable = null;

        #endregion
}
