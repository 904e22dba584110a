/*
 * Sealed class whose protected internal static self-typed field acts as internal here and stays
 * null, since nothing assigns it.
 */
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Resources;
using System.Security;
using System.Windows.Threading;
using Microsoft.Win32;

namespace SyneLin.WsBaseCore
{
    internal sealed class ToolboxSite
    {
        protected internal static readonly ToolboxSite queryDisposed;
    }
}
