/*
 * Sealed class with no instance state; its single static read-only field stays null.
 */
namespace SyneLin.WsBase;
        
internal sealed class DeviceScope
{
        #region

        internal static readonly DeviceScope activeVariable = null;

        #endregion
}
