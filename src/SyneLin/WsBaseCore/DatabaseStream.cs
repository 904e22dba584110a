/*
 * Uint enum numbered 0 to 4 in declaration order, starting with Ignore.
 */
namespace SyneLin.WsBaseCore
{
    internal enum DatabaseStream : uint
    {
        Ignore = 0,

        Verify,

        Close,

        AutoCache,

        AutoCacheFlush
    }
}
