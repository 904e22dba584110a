/*
 * Sealed internal class with no members beyond one static read-only field, which is always null.
 */
using System.Runtime.CompilerServices;
using Telerik.Windows.Controls.GridView;

namespace SyneLin.WsBase;

internal sealed class PackageLayout
{
        #region

        protected internal static readonly PackageLayout activeVariable = null;

        #endregion
}
