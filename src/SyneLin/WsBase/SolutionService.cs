/*
 * Uint enumeration with two values, where Execute is zero and the default.
 */
namespace SyneLin.WsBase;

internal enum SolutionService: uint
{
    #region

    Execute = 0x0,
    Install = 0x1

    #endregion
}
