using System.Globalization;
using System.Resources;

namespace CAD_INTEGRATIONS.Resources
{
	/// <summary>
	/// Strongly typed access to the MainMenuResources resource strings: each property reads its key
	/// from the resources for <see cref="Culture"/>.
	/// </summary>
	public class MainMenuResources
	{
		private static ResourceManager resourceManager;

		public static ResourceManager ResourceManager => resourceManager ??= new ResourceManager("CAD_INTEGRATIONS.Resources.MainMenuResources", typeof(MainMenuResources).Assembly);

		public static CultureInfo Culture { get; set; }

		public static string Checkbot => ResourceManager.GetString(nameof(Checkbot), Culture);

		public static string CheckBotHeader => ResourceManager.GetString(nameof(CheckBotHeader), Culture);

		public static string ConnectionHeader => ResourceManager.GetString(nameof(ConnectionHeader), Culture);

		public static string ConnectionName => ResourceManager.GetString(nameof(ConnectionName), Culture);

		public static string Fem => ResourceManager.GetString(nameof(Fem), Culture);

		public static string FemHeader => ResourceManager.GetString(nameof(FemHeader), Culture);

		public static string Member => ResourceManager.GetString(nameof(Member), Culture);

		public static string MemberHeader => ResourceManager.GetString(nameof(MemberHeader), Culture);

		public static string ReportHeader => ResourceManager.GetString(nameof(ReportHeader), Culture);

		public static string Reports => ResourceManager.GetString(nameof(Reports), Culture);
	}
}
