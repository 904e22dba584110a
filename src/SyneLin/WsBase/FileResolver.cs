/*
 * Declares a sealed internal class whose one static read-only reference is always null.
 */
using System.Security;
using System.IO.Packaging;

namespace SyneLin.WsBase;

internal sealed class FileResolver
{
        #region

        protected internal static readonly FileResolver activeVariable = null;

        #endregion
}
