/*
 * Declares licensing enums plus holder classes whose static fields act as shared, process-wide
 * slots; each field is null until assigned.
 */
using System;

namespace Licensing
{
	internal enum LicenseTier : uint
	{
		Tier1 = 1u,
		/// <summary>
		/// Values continue from Tier1, so Tier2 through Tier5 are 2 to 5 and no tier is 0.
		/// </summary>
		Tier2,
		Tier3,
		Tier4,
		Tier5
	}
	internal sealed class UserInfoProviderHolder
	{
		internal static UserInfoSnapshot Provider;
	}
	internal enum ToggleState : uint
	{
		Off = 0u,
		On
	}
	internal sealed class LicenseProviderHolder
	{
		internal static LicenseViewModel Provider;
	}
	public interface ILicenseHardwareBinder
	{
		global::PrideZa.License.Tools.IHardwareIdGetter HardwareIdGetter
		{
			get;
		}
		void ApplyLicenseKey(string licenseKey);
	}
	[Flags]
	internal enum LicenseFeatureFlags : uint
	{
		Feature1 = 1u,
		Feature2 = 2u,
		Feature3 = 4u,
		/// <summary>
		/// No member has value 8, so the bits jump from 0x4 to 0x10.
		/// </summary>
		Feature4 = 0x10u,
		Feature5 = 0x20u,
		Feature6 = 0x40u,
		Feature7 = 0x80u,
		Feature8 = 0x100u,
		Feature9 = 0x200u,
		Feature10 = 0x400u,
		Feature11 = 0x800u,
		Feature12 = 0x1000u,
		Feature13 = 0x2000u
	}
	internal enum AccessLevel : uint
	{
		Read = 1u,
		/// <summary>
		/// Write, Admin and Owner are 2, 3 and 4, distinct levels rather than combinable bits.
		/// </summary>
		Write,
		Admin,
		Owner
	}
	internal sealed class CurrentUserHolder
	{
		internal static global::PrideZa.License.Auth.AuthenticatedUserInformation CurrentUserInfo;
	}
	internal sealed class CurrentUserInfoGetterHolder
	{
		internal static global::PrideZa.Diagnostics.Internal.IIdeaCurrentUserInformationGetter CurrentUserInfoGetter;
	}
}
