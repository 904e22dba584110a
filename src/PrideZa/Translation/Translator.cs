using System.Globalization;
using System.Resources;

namespace PrideZa.Translation
{
	/// <summary>
	/// Texts of the ValroTra application start, by key: each method reads its key from the resources
	/// for <see cref="Culture"/>.
	/// </summary>
	public static class Translator
	{
		private static ResourceManager resourceManager;

		public static ResourceManager ResourceManager => resourceManager ??= new ResourceManager("PrideZa.Translation.Translator", typeof(Translator).Assembly);

		public static CultureInfo Culture { get; set; }

		public static string CheckFolderPermissions() => ResourceManager.GetString(nameof(CheckFolderPermissions), Culture);

		public static string CreatingStore() => ResourceManager.GetString(nameof(CreatingStore), Culture);

		public static string FolderNotWritable() => ResourceManager.GetString(nameof(FolderNotWritable), Culture);

		public static string License() => ResourceManager.GetString(nameof(License), Culture);

		public static string ParametersNotSet() => ResourceManager.GetString(nameof(ParametersNotSet), Culture);

		public static string Save() => ResourceManager.GetString(nameof(Save), Culture);

		public static string Setting() => ResourceManager.GetString(nameof(Setting), Culture);
	}
}
