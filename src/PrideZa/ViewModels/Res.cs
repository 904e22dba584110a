using System.Globalization;
using System.Resources;

namespace PrideZa.ViewModels
{
	/// <summary>
	/// Strongly typed access to the Res resource strings: each property reads its key from the
	/// resources for <see cref="Culture"/>.
	/// </summary>
	public class Res
	{
		private static ResourceManager resourceManager;

		public static ResourceManager ResourceManager => resourceManager ??= new ResourceManager("PrideZa.ViewModels.Res", typeof(Res).Assembly);

		public static CultureInfo Culture { get; set; }

		public static string CannotOpenProject => ResourceManager.GetString(nameof(CannotOpenProject), Culture);

		public static string Common_New => ResourceManager.GetString(nameof(Common_New), Culture);

		public static string FileDoesNotExist => ResourceManager.GetString(nameof(FileDoesNotExist), Culture);

		public static string Module_Beam => ResourceManager.GetString(nameof(Module_Beam), Culture);

		public static string Module_Checkbot => ResourceManager.GetString(nameof(Module_Checkbot), Culture);

		public static string Module_Detail => ResourceManager.GetString(nameof(Module_Detail), Culture);

		public static string Module_InstallationLink => ResourceManager.GetString(nameof(Module_InstallationLink), Culture);

		public static string Module_Member => ResourceManager.GetString(nameof(Module_Member), Culture);

		public static string Module_RCS => ResourceManager.GetString(nameof(Module_RCS), Culture);
	}
}
