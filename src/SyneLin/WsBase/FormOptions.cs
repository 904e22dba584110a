/*
 * Declares a sealed internal class whose one static read-only reference is always null.
 */
using Telerik.Windows.Controls;
using SyneLin.PlugIn.Framework;

namespace SyneLin.WsBase;

internal sealed class FormOptions
{
    #region

    protected internal static readonly FormOptions activeVariable = null;

    #endregion
}
