using System.Globalization;
using System.Resources;

namespace PrideZa.SteelCommon.Translations.CodeReferences
{
	/// <summary>
	/// Strongly typed access to the SNIP resource strings: each property reads its key from the
	/// resources for <see cref="Culture"/>.
	/// </summary>
	public class SNIP
	{
		private static ResourceManager resourceManager;

		public static ResourceManager ResourceManager => resourceManager ??= new ResourceManager("PrideZa.SteelCommon.Translations.CodeReferences.SNIP", typeof(SNIP).Assembly);

		public static CultureInfo Culture { get; set; }

		public static string Anchor_InteractionConcrete => ResourceManager.GetString(nameof(Anchor_InteractionConcrete), Culture);

		public static string Anchor_Pryout => ResourceManager.GetString(nameof(Anchor_Pryout), Culture);

		public static string Anchor_Pullout => ResourceManager.GetString(nameof(Anchor_Pullout), Culture);

		public static string Anchor_ShearBreakout => ResourceManager.GetString(nameof(Anchor_ShearBreakout), Culture);

		public static string Anchor_Shear_LeverArm => ResourceManager.GetString(nameof(Anchor_Shear_LeverArm), Culture);

		public static string Anchor_Tension => ResourceManager.GetString(nameof(Anchor_Tension), Culture);

		public static string Anchor_TensionBreakout => ResourceManager.GetString(nameof(Anchor_TensionBreakout), Culture);

		public static string BasePlateShear => ResourceManager.GetString(nameof(BasePlateShear), Culture);

		public static string BoltBear => ResourceManager.GetString(nameof(BoltBear), Culture);

		public static string BoltInterTensShear => ResourceManager.GetString(nameof(BoltInterTensShear), Culture);

		public static string BoltShear => ResourceManager.GetString(nameof(BoltShear), Culture);

		public static string BoltTension => ResourceManager.GetString(nameof(BoltTension), Culture);

		public static string CrtBlockRes => ResourceManager.GetString(nameof(CrtBlockRes), Culture);

		public static string Detailing => ResourceManager.GetString(nameof(Detailing), Culture);

		public static string PreBoltFrictionCoeff => ResourceManager.GetString(nameof(PreBoltFrictionCoeff), Culture);

		public static string PreBoltLoadType => ResourceManager.GetString(nameof(PreBoltLoadType), Culture);

		public static string PreBoltShear => ResourceManager.GetString(nameof(PreBoltShear), Culture);

		public static string ServiceFactor => ResourceManager.GetString(nameof(ServiceFactor), Culture);

		public static string WeldBaseMetal => ResourceManager.GetString(nameof(WeldBaseMetal), Culture);

		public static string WeldRes => ResourceManager.GetString(nameof(WeldRes), Culture);
	}
}
