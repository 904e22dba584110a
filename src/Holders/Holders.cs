/*
 * Declares two uint enums: result codes, where only Success is zero, and subject kinds numbered 1
 * through 5.
 */
namespace Holders {

    internal enum TrustResult : uint
    {

        Success = 0U,

        ObjectNotFound = 2148081668U,

        SelfSignedCertificate = 2148081671U,

        SignatureOrFileCorrupt = 2148098064U,

        ProviderUnknown = 2148204545U,

        /// <summary>
        /// Takes the previous value plus one; SubjectCertExpired likewise follows FileNotSigned.
        /// </summary>
        ActionUnknown,

        SubjectFormUnknown,

        SubjectNotTrusted,

        FileNotSigned = 2148204800U,

        SubjectCertExpired,

        UntrustedRoot = 2148204809U,

        SubjectCertificateRevoked = 2148204812U,

        SubjectExplicitlyDistrusted = 2148204817U
    }

    internal enum SubjectKind : uint
    {

        File = 1U,

        Catalog,

        Blob,

        Signer,

        Certificate
    }
}
