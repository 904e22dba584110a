/*
 * Uint enum of status codes where Success is 0 and every other member has the high bit set.
 */
namespace SyneLin.WsBaseCore
{
    internal enum PageDesigner : uint
    {
        Success = 0,
        /// <summary>
        /// The failure codes fall into two groups by their upper 16 bits, 0x8009 and 0x800B.
        /// </summary>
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
        SubjectExplicitlyDistrusted = 0x800B0111
    }
}
