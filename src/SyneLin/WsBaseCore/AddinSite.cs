/*
 * Uint bit-flag set where each member occupies its own single bit, so values combine with bitwise
 * OR.
 */
using System;
using System.ComponentModel.Design;

namespace SyneLin.WsBaseCore
{
    /// <summary>
    /// With [Flags], ToString lists the set names, so 0x41 prints as "UseIe4TrustFlag,
    /// RevocationCheckChain".
    /// </summary>
    [Flags]
    internal enum AddinSite : uint
    {
        UseIe4TrustFlag = 0x00000001,

        NoIe4ChainFlag = 0x00000002,

        NoPolicyUsageFlag = 0x00000004,

        /// <summary>
        /// The four revocation members use bits 0x10 through 0x80, one bit each.
        /// </summary>
        RevocationCheckNone = 0x00000010,

        RevocationCheckEndCert = 0x00000020,

        RevocationCheckChain = 0x00000040,

        RevocationCheckChainExcludeRoot = 0x00000080,

        SaferFlag = 0x00000100,

        HashOnlyFlag = 0x00000200,

        UseDefaultOsverCheck = 0x00000400,

        LifetimeSigningFlag = 0x00000800,

        CacheOnlyUrlRetrieval = 0x00001000,

        DisableMD2andMD4 = 0x00002000
    }
}
