/*
 * Uint enumeration numbered 0 to 4, where Ignore is zero and the default value.
 */
namespace SyneLin.WsBase;

internal enum ProjectSet : uint
{
    #region

    Ignore = 0x0,
    Verify = 0x1,
    Close = 0x2,
    AutoCache = 0x3,
    AutoCacheFlush = 0x4

    #endregion
}
