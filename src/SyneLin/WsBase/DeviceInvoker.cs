/*
 * Internal sealed type holding nothing but a static read-only field set to null.
 */
using SyneLin.WsBase;

namespace SyneLin.WsBase;
        
internal sealed class DeviceInvoker
{
        #region

        protected internal static readonly DeviceInvoker activeVariable = null;

        #endregion
}
