namespace PrideZa.SupportCenterConnector
{
	/// <summary>The support centre topics errors link to.</summary>
	public static class SupportCenterTags
	{
		public static readonly SupportCenterTag Licensing = new SupportCenterTag(nameof(Licensing));

		public static readonly SupportCenterTag LicenseConnection = new SupportCenterTag(nameof(LicenseConnection));

		public static readonly SupportCenterTag LicenseCredentials = new SupportCenterTag(nameof(LicenseCredentials));

		public static readonly SupportCenterTag LicenseTokenExpired = new SupportCenterTag(nameof(LicenseTokenExpired));

		public static readonly SupportCenterTag LicenseAppVersion = new SupportCenterTag(nameof(LicenseAppVersion));

		public static readonly SupportCenterTag LicenseAppNotAllowed = new SupportCenterTag(nameof(LicenseAppNotAllowed));

		public static readonly SupportCenterTag LicenseSeatNotAvailable = new SupportCenterTag(nameof(LicenseSeatNotAvailable));
	}
}
