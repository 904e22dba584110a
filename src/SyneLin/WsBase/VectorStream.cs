/*
 * Declares a sealed internal class with one static read-only reference that stays null.
 */
namespace SyneLin.WsBase;

internal sealed class VectorStream
{
        #region

        internal static readonly VectorStream activeVariable = null;

        #endregion
}
