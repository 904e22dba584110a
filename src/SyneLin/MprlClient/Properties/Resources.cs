using System.Globalization;
using System.Resources;

namespace SyneLin.MprlClient.Properties
{
	/// <summary>
	/// Strongly typed access to the material and cross-section library client's resource strings.
	/// </summary>
	public static class Resources
	{
		private static ResourceManager resourceManager;

		public static ResourceManager ResourceManager => resourceManager ??= new ResourceManager("SyneLin.MprlClient.Properties.Resources", typeof(Resources).Assembly);

		public static CultureInfo Culture { get; set; }

		public static string NewTable => ResourceManager.GetString(nameof(NewTable), Culture);
	}
}
