/*
 * Declares a sealed internal class with one static read-only reference that stays null.
 */
namespace SyneLin.WsBase;

internal sealed class MemorySerializer
{
        #region

        protected internal static readonly MemorySerializer activeVariable = null;

        #endregion
}
