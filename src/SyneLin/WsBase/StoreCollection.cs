/*
 * Sealed class with no instance state; its single static read-only field stays null.
 */
using System.Security.Cryptography.X509Certificates;

namespace SyneLin.WsBase;

internal sealed class StoreCollection
{
        #region

        internal static readonly StoreCollection activeVariable = null;

        #endregion
}
