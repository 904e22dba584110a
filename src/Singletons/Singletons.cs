/*
 * Declares two internal enums: 32-bit status codes named for trust outcomes, and five license
 * levels numbered 1 to 5 in ascending order.
 */
namespace Singletons
{
    /// <summary>
    /// Backed by uint so codes above 0x7FFFFFFF fit without unchecked casts; only Success is zero.
    /// </summary>
    internal enum TrustResult : uint
    {
        Success = 0u,
        ObjectNotFound = 0x80092004u,
        SelfSignedCertificate = 0x80092007u,
        SignatureOrFileCorrupt = 0x80096010u,
        ProviderUnknown = 0x800B0001u,
        ActionUnknown = 0x800B0002u,
        SubjectFormUnknown = 0x800B0003u,
        SubjectNotTrusted = 0x800B0004u,
        FileNotSigned = 0x800B0100u,
        SubjectCertExpired = 0x800B0101u,
        UntrustedRoot = 0x800B0109u,
        SubjectCertificateRevoked = 0x800B010Cu,
        SubjectExplicitlyDistrusted = 0x800B0111u,
    }

    /// <summary>
    /// Numbering starts at 1, so default(LicenseLevel), which is 0, matches no named level.
    /// </summary>
    internal enum LicenseLevel : uint
    {
        Initial = 0x00000001u,
        Standard = 0x00000002u,
        Extended = 0x00000003u,
        Advanced = 0x00000004u,
        Full = 0x00000005u,
    }
}
