/*
 * Flags enumeration over uint in which each member is a distinct bit, so values combine; for
 * example, UseIe4TrustFlag|NoIe4ChainFlag gives 0x3.
 */
namespace SyneLin.WsBase;
        
[System.Flags]
internal enum ClientTree: uint
{
    #region

    UseIe4TrustFlag = 0x1,
    NoIe4ChainFlag = 0x2,
    NoPolicyUsageFlag = 0x4,
    RevocationCheckNone = 0x10,
    RevocationCheckEndCert = 0x20,
    RevocationCheckChain = 0x40,
    RevocationCheckChainExcludeRoot = 0x80,
    SaferFlag = 0x100,
    HashOnlyFlag = 0x200,
    UseDefaultOsverCheck = 0x400,
    LifetimeSigningFlag = 0x800,
    /// <summary>
    /// Written with eight hex digits, but these follow the same single-bit pattern as the members
    /// above.
    /// </summary>
    CacheOnlyUrlRetrieval = 0x00001000,
    DisableMD2andMD4 = 0x00002000

    #endregion
}
