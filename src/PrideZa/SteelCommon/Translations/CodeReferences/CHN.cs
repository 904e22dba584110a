using System.Globalization;
using System.Resources;

namespace PrideZa.SteelCommon.Translations.CodeReferences
{
	/// <summary>
	/// Strongly typed access to the CHN resource strings: each property reads its key from the
	/// resources for <see cref="Culture"/>.
	/// </summary>
	public class CHN
	{
		private static ResourceManager resourceManager;

		public static ResourceManager ResourceManager => resourceManager ??= new ResourceManager("PrideZa.SteelCommon.Translations.CodeReferences.CHN", typeof(CHN).Assembly);

		public static CultureInfo Culture { get; set; }

		public static string Anchor_InteractionConcrete => ResourceManager.GetString(nameof(Anchor_InteractionConcrete), Culture);

		public static string Anchor_InteractionSteel => ResourceManager.GetString(nameof(Anchor_InteractionSteel), Culture);

		public static string Anchor_Pryout => ResourceManager.GetString(nameof(Anchor_Pryout), Culture);

		public static string Anchor_Shear => ResourceManager.GetString(nameof(Anchor_Shear), Culture);

		public static string Anchor_ShearBreakout => ResourceManager.GetString(nameof(Anchor_ShearBreakout), Culture);

		public static string Anchor_Shear_LeverArm => ResourceManager.GetString(nameof(Anchor_Shear_LeverArm), Culture);

		public static string Anchor_Tension => ResourceManager.GetString(nameof(Anchor_Tension), Culture);

		public static string Anchor_TensionBreakout => ResourceManager.GetString(nameof(Anchor_TensionBreakout), Culture);

		public static string BoltAnchorDetailing => ResourceManager.GetString(nameof(BoltAnchorDetailing), Culture);

		public static string BoltBear => ResourceManager.GetString(nameof(BoltBear), Culture);

		public static string BoltInterTensShear => ResourceManager.GetString(nameof(BoltInterTensShear), Culture);

		public static string BoltShear => ResourceManager.GetString(nameof(BoltShear), Culture);

		public static string BoltTension => ResourceManager.GetString(nameof(BoltTension), Culture);

		public static string CrtBlockCompResPlainPad => ResourceManager.GetString(nameof(CrtBlockCompResPlainPad), Culture);

		public static string CrtBlockCompResReinforcedPad => ResourceManager.GetString(nameof(CrtBlockCompResReinforcedPad), Culture);

		public static string PartialSafetyFactor => ResourceManager.GetString(nameof(PartialSafetyFactor), Culture);

		public static string PreBoltFrictionCoeff => ResourceManager.GetString(nameof(PreBoltFrictionCoeff), Culture);

		public static string PreBoltInterTensShear => ResourceManager.GetString(nameof(PreBoltInterTensShear), Culture);

		public static string PreBoltShear => ResourceManager.GetString(nameof(PreBoltShear), Culture);

		public static string PreBoltTension => ResourceManager.GetString(nameof(PreBoltTension), Culture);

		public static string ReinforcedConcretePad => ResourceManager.GetString(nameof(ReinforcedConcretePad), Culture);

		public static string StandOffCompression => ResourceManager.GetString(nameof(StandOffCompression), Culture);

		public static string WeldRes => ResourceManager.GetString(nameof(WeldRes), Culture);
	}
}
