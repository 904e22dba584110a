/*
 * Gives names to the numeric result codes of trust and certificate checks, with zero meaning
 * success.
 */
namespace App.Holders
{
    /// <summary>
    /// The type is uint because every nonzero code sets the top bit, so these values would not fit
    /// in a signed int.
    /// </summary>
    internal enum TrustErrorCode : uint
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
        UntrustedRoot = 0x800b0109,
        SubjectCertificateRevoked = 0x800B010C,
        SubjectExplicitlyDistrusted = 0x800B0111
    }
}
