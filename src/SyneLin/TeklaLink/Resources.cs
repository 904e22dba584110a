using System.Globalization;
using System.Resources;

namespace SyneLin.TeklaLink
{
	/// <summary>
	/// Strongly typed access to the Resources resource strings: each property reads its key from the
	/// resources for <see cref="Culture"/>.
	/// </summary>
	internal class Resources
	{
		private static ResourceManager resourceManager;

		public static ResourceManager ResourceManager => resourceManager ??= new ResourceManager("SyneLin.TeklaLink.Resources", typeof(Resources).Assembly);

		public static CultureInfo Culture { get; set; }

		public static string DEFAULT_SEPARATOR => ResourceManager.GetString(nameof(DEFAULT_SEPARATOR), Culture);

		public static string AUTO_GEN_MODEL_NAME => ResourceManager.GetString(nameof(AUTO_GEN_MODEL_NAME), Culture);
	}
}
