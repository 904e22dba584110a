/*
 * Gives names to 32-bit trust-check status codes, backed by uint so the large values fit.
 */
namespace Singletons
{
    enum TrustErrorCode : uint
    {
        Success = 0,

        /// <summary>
        /// Every failure code below has the top bit set, so each exceeds int range.
        /// </summary>
        ObjectNotFound = 0x80092004,

        SelfSignedCertificate = 0x80092007,

        SignatureOrFileCorrupt = 0x80096010,

        ProviderUnknown = 0x800b0001,

        ActionUnknown = 0x800b0002,

        SubjectFormUnknown = 0x800b0003,

        SubjectNotTrusted = 0x800b0004,

        FileNotSigned = 0x800B0100,

        SubjectCertExpired = 0x800B0101,

        UntrustedRoot = 0x800b0109,

        SubjectCertificateRevoked = 0x800b010C,

        SubjectExplicitlyDistrusted = 0x800b0111,
    }
}
