using System.Globalization;
using System.Resources;

namespace PrideZa.SteelCommon.Translations.CodeReferences
{
	/// <summary>
	/// Strongly typed access to the HK resource strings: each property reads its key from the
	/// resources for <see cref="Culture"/>.
	/// </summary>
	public class HK
	{
		private static ResourceManager resourceManager;

		public static ResourceManager ResourceManager => resourceManager ??= new ResourceManager("PrideZa.SteelCommon.Translations.CodeReferences.HK", typeof(HK).Assembly);

		public static CultureInfo Culture { get; set; }

		public static string BearBolt => ResourceManager.GetString(nameof(BearBolt), Culture);

		public static string BearConParts => ResourceManager.GetString(nameof(BearConParts), Culture);

		public static string BoltInterTensShear => ResourceManager.GetString(nameof(BoltInterTensShear), Culture);

		public static string BoltShear => ResourceManager.GetString(nameof(BoltShear), Culture);

		public static string BoltTension => ResourceManager.GetString(nameof(BoltTension), Culture);

		public static string CrtBlockCompRes => ResourceManager.GetString(nameof(CrtBlockCompRes), Culture);

		public static string DetailingDistBetweenBolts => ResourceManager.GetString(nameof(DetailingDistBetweenBolts), Culture);

		public static string MaterialFactor => ResourceManager.GetString(nameof(MaterialFactor), Culture);

		public static string PartSafetyFactCrt => ResourceManager.GetString(nameof(PartSafetyFactCrt), Culture);

		public static string PreBoltFrictionCoeff => ResourceManager.GetString(nameof(PreBoltFrictionCoeff), Culture);

		public static string PreBoltInterTensShear => ResourceManager.GetString(nameof(PreBoltInterTensShear), Culture);

		public static string PreBoltShear => ResourceManager.GetString(nameof(PreBoltShear), Culture);

		public static string WeldElectrodeStrengthShallBeGreaterThanParentMaterialStrength => ResourceManager.GetString(nameof(WeldElectrodeStrengthShallBeGreaterThanParentMaterialStrength), Culture);

		public static string WeldFilletCheck => ResourceManager.GetString(nameof(WeldFilletCheck), Culture);

		public static string WeldRes => ResourceManager.GetString(nameof(WeldRes), Culture);

		public static string WeldsResDesignStrengthTbls => ResourceManager.GetString(nameof(WeldsResDesignStrengthTbls), Culture);
	}
}
