/*
 * Defines uint-backed enums for signature verification: which object is checked, provider flags,
 * revocation checking, state action, UI choice and context, and the result codes. Only the
 * provider flags enum is [Flags], and each of the others holds one value at a time.
 */
using System;

namespace SyneLin.LTools
{
	internal enum DigitalSignatureVerificationChoice : uint
	{
		File = 1u,
		Catalog = 2u,
		Blob = 3u,
		Signer = 4u,
		Certificate = 5u,
	}

	/// <summary>
	/// Each member is a single bit, so members can be OR-ed together, for example
	/// RevocationCheckChain | CacheOnlyUrlRetrieval = 64 | 4096 = 4160.
	/// </summary>
	[Flags]
	internal enum DigitalSignatureVerificationProvFlags : uint
	{
		UseIe4TrustFlag = 1u,
		NoIe4ChainFlag = 2u,
		NoPolicyUsageFlag = 4u,
		RevocationCheckNone = 16u,
		RevocationCheckEndCert = 32u,
		RevocationCheckChain = 64u,
		RevocationCheckChainExcludeRoot = 128u,
		SaferFlag = 256u,
		HashOnlyFlag = 512u,
		UseDefaultOsverCheck = 1024u,
		LifetimeSigningFlag = 2048u,
		CacheOnlyUrlRetrieval = 4096u,
		DisableMD2andMD4 = 8192u,
	}

	internal enum DigitalSignatureVerificationRevocationChecks : uint
	{
		None = 0u,
		WholeChain = 1u,
	}

	internal enum DigitalSignatureVerificationStateAction : uint
	{
		Ignore = 0u,
		Verify = 1u,
		Close = 2u,
		AutoCache = 3u,
		AutoCacheFlush = 4u,
	}

	internal enum DigitalSignatureVerificationUIChoice : uint
	{
		All = 1u,
		None = 2u,
		NoBad = 3u,
		NoGood = 4u,
	}

	internal enum DigitalSignatureVerificationUIContext : uint
	{
		Execute = 0u,
		Install = 1u,
	}

	/// <summary>
	/// The uint base type is needed because result values such as 2148081668 exceed int.MaxValue,
	/// which is 2147483647.
	/// </summary>
	internal enum WinVerifyTrustResult : uint
	{
		Success = 0u,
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
		SubjectExplicitlyDistrusted = 2148204817u,
	}
}
