/*
 * Declares a sealed internal class with one static read-only reference that stays null.
 */
using System.Runtime;

namespace SyneLin.WsBase;

internal sealed class Disk
{
        #region

        protected internal static readonly Disk activeVariable = null;

        #endregion
}
