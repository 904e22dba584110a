/*
 * Names unsigned 32-bit status codes for trust and signature checks; zero means success.
 */
namespace Singletons
{
    /// <summary>
    /// The uint base lets literals with the top bit set, such as 0x800B0100, compile without casts.
    /// </summary>
    internal enum TrustStatus : uint
    {
        Success = 0,
        ObjectNotFound = 0x80092004,
        SelfSignedCertificate = 0x80092007,
        SignatureOrFileCorrupt = 0x80096010,
        ProviderUnknown = 0x800B0001,
        ActionUnknown = 0x800B0002,
        SubjectFormUnknown = 0x800B0003,
        SubjectNotTrusted = 0x800B0004,
        FileNotSigned = 0x800B0100,
        SubjectCertExpired = 0x800B0101,
        UntrustedRoot = 0x800B0109,
        SubjectCertificateRevoked = 0x800B010C,
        SubjectExplicitlyDistrusted = 0x800B0111,
    }
}
