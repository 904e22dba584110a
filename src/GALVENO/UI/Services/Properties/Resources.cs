using System.Globalization;
using System.Resources;

namespace GALVENO.UI.Services.Properties
{
	/// <summary>
	/// Strongly typed access to the Resources resource strings: each property reads its key from the
	/// resources for <see cref="Culture"/>.
	/// </summary>
	public class Resources
	{
		private static ResourceManager resourceManager;

		public static ResourceManager ResourceManager => resourceManager ??= new ResourceManager("GALVENO.UI.Services.Properties.Resources", typeof(Resources).Assembly);

		public static CultureInfo Culture { get; set; }

		public static string labelSave => ResourceManager.GetString(nameof(labelSave), Culture);

		public static string LoadSettings => ResourceManager.GetString(nameof(LoadSettings), Culture);
	}
}
