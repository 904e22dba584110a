using System.Globalization;
using System.Resources;

namespace PrideZa.TeklaStructuresPlugin.Properties
{
	/// <summary>
	/// Strongly typed access to the TextsConnectionCheck resource strings: each property reads its key
	/// from the resources for <see cref="Culture"/>.
	/// </summary>
	internal class TextsConnectionCheck
	{
		private static ResourceManager resourceManager;

		public static ResourceManager ResourceManager => resourceManager ??= new ResourceManager("PrideZa.TeklaStructuresPlugin.Properties.TextsConnectionCheck", typeof(TextsConnectionCheck).Assembly);

		public static CultureInfo Culture { get; set; }

		public static string NotConnectedToTeklaStructures => ResourceManager.GetString(nameof(NotConnectedToTeklaStructures), Culture);

		public static string InvalidMemberId => ResourceManager.GetString(nameof(InvalidMemberId), Culture);

		public static string InvalidMemberId2 => ResourceManager.GetString(nameof(InvalidMemberId2), Culture);
	}
}
