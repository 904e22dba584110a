using System.Globalization;
using System.Resources;

namespace PrideZa.SteelCommon.Translations.Explanations
{
	/// <summary>
	/// Strongly typed access to the Explanations resource strings: each property reads its key from the
	/// resources for <see cref="Culture"/>.
	/// </summary>
	public class Explanations
	{
		private static ResourceManager resourceManager;

		public static ResourceManager ResourceManager => resourceManager ??= new ResourceManager("PrideZa.SteelCommon.Translations.Explanations.Explanations", typeof(Explanations).Assembly);

		public static CultureInfo Culture { get; set; }

		public static string Table => ResourceManager.GetString(nameof(Table), Culture);

		public static string TensionBreakoutGroupCheck => ResourceManager.GetString(nameof(TensionBreakoutGroupCheck), Culture);

		public static string UnitMass => ResourceManager.GetString(nameof(UnitMass), Culture);

		public static string Where => ResourceManager.GetString(nameof(Where), Culture);
	}
}
