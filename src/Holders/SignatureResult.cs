/*
 * Names the outcomes a file signature check can report, with zero for success and each failure
 * given a fixed 32-bit code.
 */
namespace Holders
{
	/// <summary>
	/// Result codes of a file signature verification.
	/// </summary>
	internal enum SignatureResult : uint
	{
		Success = 0u,
		/// <summary>
		/// The enum is backed by uint because these codes have their top bit set and would not fit
		/// in int as unsigned literals.
		/// </summary>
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
}
