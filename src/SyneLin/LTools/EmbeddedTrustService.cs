using System;

namespace SyneLin.LTools
{
    // Generated using "pinvoke.net all-in-one generator" - commandline tool based on 
    // http://www.pinvoke.net/default.aspx/Interfaces/IWintrust.html

    enum WinVerifyTrustResult : uint
    {
        /// <summary>
        /// Only zero means the signature was verified and trusted.
        /// </summary>
        Success = 0,

        FileNotSigned = 0x800B0100,

        ActionUnknown = 0x800B0002,
        // "invalid-parameter"

        SignatureOrFileCorrupt = 0x80096010,
        // "refers-to-a-file-that-was-not-signed-or-a-file-whose-signature-algorithms-are-unsupported-or-a-signature-that-was-corrupted"

        ObjectNotFound = 0x80092004,
        // "resource-was-not-found"

        SelfSignedCertificate = 0x80092007,

        /// <summary>
        /// Set when a user or administrator marked the certificate as untrusted, independent of its
        /// validity period.
        /// </summary>
        SubjectExplicitlyDistrusted = 0x800B0111,
        // "The certificate's TrustStatus struct has the CERT_TRUST_IS_EXPLICIT_DISTRUST value set. The certificate was explicitly marked by the user or administrator as "Do Not Trust.""

        SubjectCertExpired = 0x800B0101,
        // "The end certificate's validity period has expired. A CTL's next update field is out of bounds."

        SubjectCertificateRevoked = 0x800B010C,
        // "Trust for the subject is revoked by its supporting certification authority."

        SubjectNotTrusted = 0x800B0004,
        // "This value is the logical OR of the TRUST_E_SUBJECT_NOT_TRUSTED and TRUST_E_SUBJECT_FORM_UNKNOWN error status codes."

        SubjectFormUnknown = 0x800B0003,
        // "Indicates the inquiry for trust provider data for the specified subject failed because the trust provider could not identify the subject."

        UntrustedRoot = 0x800B0109,
        // "The chain terminated in a root certificate that the trust provider is not trusting. This value is the logical OR of this error status code along with TRUST_E_ISSUING_CA_UNTRUSTED."

        ProviderUnknown = 0x800B0001,
        // "The trust provider is not recognized on this system."
    }

    // WinTrust.h - 262
    enum DigitalSignatureVerificationUIChoice : uint
    {
        All = 1,

        None,

        NoBad,

        NoGood
    }

    // WinTrust.h - 273
    enum DigitalSignatureVerificationUIContext : uint
    {
        Execute = 0,

        Install
    }

    // WinTrust.h - 454
    enum DigitalSignatureVerificationStateAction : uint
    {
        Ignore = 0,

        Verify,

        Close,

        AutoCache,

        AutoCacheFlush
    }
    // Desc: disables specific pieces of functionality. This is not commonly used
    // Header: wintrust.h - 669
    // Lib: wintrust.lib - 669

    // (Flags - so value in powers of 2)
    [Flags]
    enum DigitalSignatureVerificationProvFlags : uint
    {
        // Use IE4 trust HKCU\Software\Microsoft\Windows\CurrentVersion\WinTrust\Trust Providers\Software Publishing\Trust Database\0x10000
        UseIe4TrustFlag = 1,

        // Do not use IE4 chain
        NoIe4ChainFlag = 2,

        // Do not use policy/scripts even if they are present
        NoPolicyUsageFlag = 4,

        // Do not check for revocations
        RevocationCheckNone = 16,

        // Check LEAF cert for revocations only
        RevocationCheckEndCert = 32,

        // Check certificate chain for revocations
        RevocationCheckChain = 64,

        // Check certificate chain but exclude root
        RevocationCheckChainExcludeRoot = 128,

        // SAFER not implemented -- defaults to unrestricted usage
        SaferFlag = 256,

        // Checks certificate hashes rather than endorsements  -- not implemented
        HashOnlyFlag = 512,

        // Uses WIN_SPUB_TRUSTED_PUBLISHER_DATA and 16 bit module name -- not implemented
        UseDefaultOsverCheck = 1024,

        // Sets timestamping action -- needed for 'SecuritySettings.TIMESTAMP_VERIFICATION'
        LifetimeSigningFlag = 2048,

        // Causes WinVerifyTrust to fail if the cache does not contain the complete chain and it is not on the local machine
        // see "Starting with Windows XP with Service Pack 2 (SP2)..."
        CacheOnlyUrlRetrieval = 4096,

        // If the signature contains an MD2 or MD4 hash the signature will be treated as invalid
        // see "This flag has no effect..."
        DisableMD2andMD4 = 8192
    }

    // WinTrust.h - 465
    enum DigitalSignatureVerificationRevocationChecks : uint
    {
        None = 0,

        WholeChain
    }

    // WinTrust.h - 107
    // "When the TRUST_DATA's dwUnionChoice member is set to WTD_CHOICE_FILE,
    // pFile must contain a TRUST_E_FILE_PATH_DATA structure."
    enum DigitalSignatureVerificationChoice : uint
    {
        File = 1,

        Catalog,

        Blob,

        Signer,

        Certificate
    }
}
