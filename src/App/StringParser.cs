using System.Globalization;
using System.Resources;

namespace App
{
	/// <summary>
	/// Gives the texts of the startup commands by their <see cref="MessageKey"/>, read from the
	/// resources for <see cref="Culture"/>.
	/// </summary>
	internal static class StringParser
	{
		private static ResourceManager resourceManager;

		public static ResourceManager ResourceManager => resourceManager ??= new ResourceManager("App.StringParser", typeof(StringParser).Assembly);

		public static CultureInfo Culture { get; set; }

		/// <summary>The text of the key; null when the resources hold no text of that name.</summary>
		public static string GetString(string key) => ResourceManager.GetString(key, Culture);
	}
}
