/*
 * Sealed internal class whose only member is a static read-only null field.
 */
namespace SyneLin.WsBase;
        
internal sealed class DeviceInfo
{
        #region

        internal static readonly DeviceInfo activeVariable = null;

        #endregion
}
