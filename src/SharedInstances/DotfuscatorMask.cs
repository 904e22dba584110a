/*
 * Declares two enumerations: Windows trust-verification result codes and a five-step ordinal
 * ranking.
 */
namespace SharedInstances
{

    /// <summary>
    /// The uint base type lets failure codes above int.MaxValue, such as 0x800b0100, be written as
    /// plain literals; only Success is zero.
    /// </summary>
    internal enum TrustResult : uint
    {

        Success = 0,

        ObjectNotFound = 0x80092004,

        SelfSignedCertificate = 0x80092007,

        SignatureOrFileCorrupt = 0x80096010,

        ProviderUnknown = 0x800b0001,

        ActionUnknown = 0x800b0002,

        SubjectFormUnknown = 0x800b0003,

        SubjectNotTrusted = 0x800b0004,

        FileNotSigned = 0x800b0100,

        SubjectCertExpired = 0x800b0101,

        UntrustedRoot = 0x800b0109,

        SubjectCertificateRevoked = 0x800b010c,

        SubjectExplicitlyDistrusted = 0x800b0111,
    }

    /// <summary>
    /// Members start at 1, so default(Rank), which is zero, is no named member.
    /// </summary>
    internal enum Rank : uint
    {

        First = 1,

        Second = 2,

        Third = 3,

        Fourth = 4,

        Fifth = 5,
    }
}
