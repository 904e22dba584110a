/*
 * Declares a sealed internal class whose one static read-only reference is always null.
 */
using System.Security;
using System.Windows.Threading;

namespace SyneLin.WsBase;
        
internal sealed class SymbolEventArgs
{
        #region

        internal static readonly SymbolEventArgs activeVariable = null;

        #endregion
}
