/*
 * Declares a sealed internal class whose one static read-only reference is always null.
 */
using System.Windows.Controls;
using SyneLin.PlugIn.Framework;
using Unity;

namespace SyneLin.WsBase;

internal sealed class DomainToken
{
        #region

        internal static readonly DomainToken activeVariable = null;

        #endregion
}
