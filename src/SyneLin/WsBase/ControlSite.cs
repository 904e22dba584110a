/*
 * Uint enumeration with two values, where None is zero and therefore the default.
 */
namespace SyneLin.WsBase;

internal enum ControlSite : uint
{
    #region

    None = 0x0,
    WholeChain = 0x1

    #endregion
}
