/*
 * Sealed internal class whose only member is a static read-only null field.
 */
using Telerik.Windows.Controls;

namespace SyneLin.WsBase;
        
internal sealed class FormAttribute
{
        #region

        internal static readonly FormAttribute activeVariable = null;

        #endregion
}
