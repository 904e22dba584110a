namespace PrideZa.Diagnostics
{
	/// <summary>Names and values of the tags that the diagnostics put on log messages and error reports.</summary>
	public static class Constants
	{
		public const string IdeaLicenseEditionSentryTagName = "idea.license.edition";

		public const string IdeaUserLoginSentryTagName = "idea.user.login";

		public const string IdeaLicenseEditionTypePaid = "paid";

		public const string IdeaLicenseEditionTypeBasic = "basic";

		public const string IdeaLicenseEditionTypeTrial = "trial";

		public const string IdeaLicenseEditionTypeEducation = "education";
	}
}
