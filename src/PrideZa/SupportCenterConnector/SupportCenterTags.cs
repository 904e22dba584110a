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

		public static readonly SupportCenterTag ConStopAtLimitStrainTooltip = new SupportCenterTag(nameof(ConStopAtLimitStrainTooltip));

		public static readonly SupportCenterTag ConGeometricallyNonLinearAnalysisTooltip = new SupportCenterTag(nameof(ConGeometricallyNonLinearAnalysisTooltip));

		public static readonly SupportCenterTag ConDetailingTooltip = new SupportCenterTag(nameof(ConDetailingTooltip));

		public static readonly SupportCenterTag ConLocalDeformationCheckTooltip = new SupportCenterTag(nameof(ConLocalDeformationCheckTooltip));
	}
}
