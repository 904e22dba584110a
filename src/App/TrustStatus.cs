/*
 * Names outcome codes of a signature trust check; zero means success.
 */
namespace App
{
    internal enum TrustStatus : uint
    {
        Success = 0u,
        /// <summary>
        /// Values such as 2148081668 exceed int.MaxValue 2147483647, so the enum needs uint backing
        /// to hold them.
        /// </summary>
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
}
