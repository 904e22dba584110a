/*
 * Defines uint-backed enums matching the settings and result codes of the Windows WinVerifyTrust
 * API, so verification calls can pass and compare them as native 32-bit values. Only the
 * provider-flags enum is combinable.
 */
using System;

namespace SyneLin.LTools
{
    internal enum DigitalSignatureVerificationChoice : uint
    {
        /// <summary>
        /// Catalog through Certificate auto-increment from 1, giving 2 to 5.
        /// </summary>
        File = 1u,
        Catalog,
        Blob,
        Signer,
        Certificate
    }
    /// <summary>
    /// Each flag is a distinct bit, so values combine with bitwise OR; for example,
    /// RevocationCheckChain | CacheOnlyUrlRetrieval gives 0x1040.
    /// </summary>
    [Flags]
    internal enum DigitalSignatureVerificationProvFlags : uint
    {
        UseIe4TrustFlag = 1u,
        NoIe4ChainFlag = 2u,
        NoPolicyUsageFlag = 4u,
        RevocationCheckNone = 0x10u,
        RevocationCheckEndCert = 0x20u,
        RevocationCheckChain = 0x40u,
        RevocationCheckChainExcludeRoot = 0x80u,
        SaferFlag = 0x100u,
        HashOnlyFlag = 0x200u,
        UseDefaultOsverCheck = 0x400u,
        LifetimeSigningFlag = 0x800u,
        CacheOnlyUrlRetrieval = 0x1000u,
        DisableMD2andMD4 = 0x2000u
    }
    internal enum DigitalSignatureVerificationRevocationChecks : uint
    {
        None,
        WholeChain
    }
    internal enum DigitalSignatureVerificationStateAction : uint
    {
        Ignore,
        Verify,
        Close,
        AutoCache,
        AutoCacheFlush
    }
    internal enum DigitalSignatureVerificationUIChoice : uint
    {
        All = 1u,
        None,
        NoBad,
        NoGood
    }
    internal enum DigitalSignatureVerificationUIContext : uint
    {
        Execute,
        Install
    }
    internal enum WinVerifyTrustResult : uint
    {
        Success = 0u,
        ObjectNotFound = 2148081668u,
        SelfSignedCertificate = 2148081671u,
        SignatureOrFileCorrupt = 2148098064u,
        ProviderUnknown = 2148204545u,
        /// <summary>
        /// These follow ProviderUnknown, so ActionUnknown is 2148204546, SubjectFormUnknown is
        /// 2148204547 and SubjectNotTrusted is 2148204548.
        /// </summary>
        ActionUnknown,
        SubjectFormUnknown,
        SubjectNotTrusted,
        FileNotSigned = 2148204800u,
        /// <summary>
        /// Auto-increments from FileNotSigned to 2148204801.
        /// </summary>
        SubjectCertExpired,
        UntrustedRoot = 2148204809u,
        SubjectCertificateRevoked = 2148204812u,
        SubjectExplicitlyDistrusted = 2148204817u
    }
}
