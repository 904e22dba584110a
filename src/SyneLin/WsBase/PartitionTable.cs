/*
 * Uint enumeration numbered 1 to 4; with no zero member, a default value matches no name.
 */
namespace SyneLin.WsBase;

internal enum PartitionTable : uint
{
    #region

    All = 0x1,
    None = 0x2,
    NoBad = 0x3,
    NoGood = 0x4

    #endregion
}
