using System.Globalization;
using System.Resources;

namespace PrideZa.SteelCommon.Translations.SharedSettings
{
	/// <summary>
	/// Strongly typed access to the Resources resource strings: each property reads its key from the
	/// resources for <see cref="Culture"/>.
	/// </summary>
	public class Resources
	{
		private static ResourceManager resourceManager;

		public static ResourceManager ResourceManager => resourceManager ??= new ResourceManager("PrideZa.SteelCommon.Translations.SharedSettings.Resources", typeof(Resources).Assembly);

		public static CultureInfo Culture { get; set; }

		public static string AnalysisAllGNL => ResourceManager.GetString(nameof(AnalysisAllGNL), Culture);

		public static string AnalysisGNLTT => ResourceManager.GetString(nameof(AnalysisGNLTT), Culture);

		public static string CheckDetailingTT => ResourceManager.GetString(nameof(CheckDetailingTT), Culture);

		public static string LimitDeformationCheckTT => ResourceManager.GetString(nameof(LimitDeformationCheckTT), Culture);

		public static string StopAtLimitStrainTT => ResourceManager.GetString(nameof(StopAtLimitStrainTT), Culture);
	}
}
