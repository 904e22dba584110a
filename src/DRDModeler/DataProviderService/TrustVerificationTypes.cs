/*
 * Declares uint-backed enums of choices, actions, flags and result codes for trust verification,
 * sized as 32-bit unsigned values. TrustProviderFlags is the only bit set; each of the others
 * holds one value at a time. Nothing here performs a check; it only names numbers.
 */
using System;

namespace DRDModeler.DataProviderService
{
    /// <summary>
    /// No member is 0, so default(TrustUnionChoice) is an unnamed value; TrustUiChoice is the same.
    /// </summary>
    internal enum TrustUnionChoice : uint
    {
        File = 1u,
        Catalog = 2u,
        Blob = 3u,
        Signer = 4u,
        Certificate = 5u
    }

    internal enum TrustVerificationResult : uint
    {
        /// <summary>
        /// Every nonzero result is above 2^31, so read as a signed int it is negative. For example,
        /// 2148081668 becomes -2146885628, so cast before comparing against int results.
        /// </summary>
        Success = 0u,
        ObjectNotFound = 2148081668u,
        SelfSignedCertificate = 2148081671u,
        SignatureOrFileCorrupt = 2148098064u,
        ProviderUnknown = 2148204545u,
        ActionUnknown = 2148204546u,
        SubjectFormUnknown = 2148204547u,
        SubjectNotTrusted = 2148204548u,
        FileNotSigned = 2148204800u,
        SubjectCertExpired = 2148204801u,
        UntrustedRoot = 2148204809u,
        SubjectCertificateRevoked = 2148204812u,
        SubjectExplicitlyDistrusted = 2148204817u
    }

    internal enum TrustUiChoice : uint
    {
        All = 1u,
        None = 2u,
        NoBad = 3u,
        NoGood = 4u
    }

    internal enum TrustStateAction : uint
    {
        Ignore = 0u,
        Verify = 1u,
        Close = 2u,
        AutoCache = 3u,
        AutoCacheFlush = 4u
    }

    internal enum TrustUiContext : uint
    {
        Execute = 0u,
        Install = 1u
    }

    internal enum TrustRevocationChecks : uint
    {
        None = 0u,
        WholeChain = 1u
    }

    /// <summary>
    /// Members combine with |, for example RevocationCheckChain | CacheOnlyUrlRetrieval is 64 +
    /// 4096 = 4160. No member is 0, so no flags set is written as (TrustProviderFlags)0.
    /// </summary>
    [Flags]
    internal enum TrustProviderFlags : uint
    {
        UseIe4TrustFlag = 1u,
        NoIe4ChainFlag = 2u,
        NoPolicyUsageFlag = 4u,
        RevocationCheckNone = 16u,
        RevocationCheckEndCert = 32u,
        RevocationCheckChain = 64u,
        RevocationCheckChainExcludeRoot = 128u,
        SaferFlag = 256u,
        HashOnlyFlag = 512u,
        UseDefaultOsverCheck = 1024u,
        LifetimeSigningFlag = 2048u,
        CacheOnlyUrlRetrieval = 4096u,
        DisableMD2andMD4 = 8192u
    }
}
