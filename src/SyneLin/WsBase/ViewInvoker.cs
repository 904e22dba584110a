/*
 * Uint enumeration of named status codes, where Success is zero and the default. It is not marked
 * Flags, so each member is compared as a whole code rather than combined bitwise.
 */
namespace SyneLin.WsBase;

internal enum ViewInvoker: uint
{
    #region

    Success = 0x0,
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
    SubjectExplicitlyDistrusted = 0x800b0111

    #endregion
}
