using System.Globalization;
using System.Resources;

namespace PrideZa.PropertyGrid.Resources
{
	/// <summary>
	/// Strongly typed access to the Localization resource strings: each property reads its key
	/// from the resources for <see cref="Culture"/>.
	/// </summary>
	public class Localization
	{
		private static ResourceManager resourceManager;

		public static ResourceManager ResourceManager => resourceManager ??= new ResourceManager("PrideZa.PropertyGrid.Resources.Localization", typeof(Localization).Assembly);

		public static CultureInfo Culture { get; set; }

		public static string BoltAssemblyDescription_Diameter_Diameter => ResourceManager.GetString(nameof(BoltAssemblyDescription_Diameter_Diameter), Culture);

		public static string Material => ResourceManager.GetString(nameof(Material), Culture);

		public static string Pin_propertiesSpecific_Properties_specific_to_Pin => ResourceManager.GetString(nameof(Pin_propertiesSpecific_Properties_specific_to_Pin), Culture);

		public static string PinDescription_HoleDiameter => ResourceManager.GetString(nameof(PinDescription_HoleDiameter), Culture);

		public static string PinDescription_PinCap => ResourceManager.GetString(nameof(PinDescription_PinCap), Culture);

		public static string PinDescription_PinCapDiameter => ResourceManager.GetString(nameof(PinDescription_PinCapDiameter), Culture);

		public static string PinDescription_PinCapThickness => ResourceManager.GetString(nameof(PinDescription_PinCapThickness), Culture);
	}
}
