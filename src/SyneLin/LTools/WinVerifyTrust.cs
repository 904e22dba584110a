/*
 * Managed copies of the WinTrust constants used with the Windows WinVerifyTrust API. They cover
 * its result codes and the values for the WINTRUST_DATA fields that set the UI mode, revocation
 * checking, provider flags, state action, UI context and the kind of subject to verify. Every enum
 * is backed by uint so that each value keeps the native 32-bit width.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace SyneLin.LTools
{
  /// <summary>
  /// Success is zero and every failure code has the high bit set, so a result must be compared as
  /// an unsigned 32-bit value.
  /// </summary>
  enum WinVerifyTrustResult : uint // ? odpovídá WinTrust.h  ... symbol WinVerifyTrust je ve WinTrust.LIB
  {
    Success                       = 0x00000000,
    ObjectNotFound                = 0x80092004,
    SelfSignedCertificate         = 0x80092007,
    SignatureOrFileCorrupt        = 0x80096010,
    ProviderUnknown               = 0x800B0001,
    ActionUnknown                 = 0x800B0002,
    SubjectFormUnknown            = 0x800B0003,
    SubjectNotTrusted             = 0x800B0004,
    FileNotSigned                 = 0x800B0100,
    SubjectCertExpired            = 0x800B0101,
    UntrustedRoot                 = 0x800B0109,
    SubjectCertificateRevoked     = 0x800B010C,
    SubjectExplicitlyDistrusted   = 0x800B0111
  }

  [SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "pozor ukazateli na strukturu")]
  enum DigitalSignatureVerificationUIChoice : uint
  {
    All     = 1, // WTD_UI_ALL
    None    = 2, // WTD_UI_NONE
    NoBad   = 3, // WTD_UI_NOBAD
    NoGood  = 4, // WTD_UI_NOGOOD
  }

  [SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "pozor ukazateli na strukturu")]
  enum DigitalSignatureVerificationRevocationChecks : uint
  {
    /// <summary>
    /// Selects whether revocation is checked across the certificate chain or not at all.
    /// </summary>
    None = 0x00000000,                  // WTD_REVOKE_NONE
    WholeChain = 0x00000001,            // WTD_REVOKE_WHOLECHAIN
  }

  /// <summary>
  /// Each member is a single bit, so several provider flags can be combined with a bitwise OR.
  /// </summary>
  [Flags]
  [SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "pozor ukazateli na strukturu")]
  enum DigitalSignatureVerificationProvFlags : uint
  {
    UseIe4TrustFlag           = 0x00000001,     // WTD_USE_IE4_TRUST_FLAG
    NoIe4ChainFlag            = 0x00000002,     // WTD_NO_IE4_CHAIN_FLAG
    NoPolicyUsageFlag         = 0x00000004,     // WTD_NO_POLICY_USAGE_FLAG
    RevocationCheckNone       = 0x00000010,     // WTD_REVOCATION_CHECK_NONE
    RevocationCheckEndCert    = 0x00000020,     // WTD_REVOCATION_CHECK_END_CERT
    RevocationCheckChain      = 0x00000040,     // WTD_REVOCATION_CHECK_CHAIN
    RevocationCheckChainExcludeRoot = 0x00000080, // WTD_REVOCATION_CHECK_CHAIN_EXCLUDE_ROOT
    SaferFlag                 = 0x00000100,     // WTD_SAFER_FLAG
    HashOnlyFlag              = 0x00000200,     // WTD_HASH_ONLY_FLAG
    UseDefaultOsverCheck      = 0x00000400,     // WTD_USE_DEFAULT_OSVER_CHECK
    LifetimeSigningFlag       = 0x00000800,     // WTD_LIFETIME_SIGNING_FLAG
    CacheOnlyUrlRetrieval     = 0x00001000,     // WTD_CACHE_ONLY_URL_RETRIEVAL # https://stackoverflow.com/questions/3022574/disable-root-certificate-authority-updates-on-a-windows          
    DisableMD2andMD4          = 0x00002000      // WTD_DISABLE_MD2_MD4
  }

  [SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "pozor ukazateli na strukturu")]
  enum DigitalSignatureVerificationStateAction : uint
  {
    Ignore     = 0x00000000,      // WTD_STATEACTION_IGNORE # the pSIPClientData member of the pWVTData structure should be set to NULL. pRoot Specifies a pointer to a pointer to the CPP_VERIFY_ERROR struct, returned by the verification.
    /// <summary>
    /// A Verify call keeps state data open; it has to be released by a second call with Close.
    /// </summary>
    Verify     = 0x00000001,      // WTD_STATEACTION_VERIFY
    Close      = 0x00000002,      // WTD_STATEACTION_CLOSE
    AutoCache  = 0x00000003,      // WTD_STATEACTION_AUTO_CACHE
    AutoCacheFlush = 0x00000004,  // WTD_STATEACTION_AUTO_CACHE_FLUSH
  }

  [SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "pozor ukazateli na strukturu")]
  enum DigitalSignatureVerificationUIContext : uint
  {
    /// <summary>
    /// Execute and Install are the only two UI contexts defined here.
    /// </summary>
    Execute = 0,       // WTD_UICONTEXT_EXECUTE
    Install = 1        // WTD_UICONTEXT_INSTALL
  }

  [SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "pozor ukazateli na strukturu")]
  enum DigitalSignatureVerificationChoice : uint
  {
    /// <summary>
    /// The choice tells WinVerifyTrust which union member of WINTRUST_DATA describes the subject;
    /// File means a file info structure.
    /// </summary>
    File        = 1,    // WTD_CHOICE_FILE
    Catalog     = 2,    // WTD_CHOICE_CATALOG
    Blob        = 3,    // WTD_CHOICE_BLOB
    Signer      = 4,    // WTD_CHOICE_SIGNER
    Certificate = 5     // WTD_CHOICE_CERT
  }
}
