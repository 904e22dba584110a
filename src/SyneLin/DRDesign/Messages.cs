using System.Globalization;
using System.Resources;

namespace SyneLin.DRDesign
{
	/// <summary>
	/// Strongly typed access to the DR design's message texts: each property reads its key from the
	/// resources for <see cref="Culture"/>.
	/// </summary>
	public class Messages
	{
		private static ResourceManager resourceManager;

		public static ResourceManager ResourceManager => resourceManager ??= new ResourceManager("SyneLin.DRDesign.Messages", typeof(Messages).Assembly);

		public static CultureInfo Culture { get; set; }

		public static string ErrorReinforcementMaterialNotSupported => ResourceManager.GetString(nameof(ErrorReinforcementMaterialNotSupported), Culture);
	}
}
