using System.Globalization;
using System.Resources;

namespace PrideZa.SteelCommon.Translations.CodeReferences
{
	/// <summary>
	/// Strongly typed access to the IS resource strings: each property reads its key from the
	/// resources for <see cref="Culture"/>.
	/// </summary>
	public class IS
	{
		private static ResourceManager resourceManager;

		public static ResourceManager ResourceManager => resourceManager ??= new ResourceManager("PrideZa.SteelCommon.Translations.CodeReferences.IS", typeof(IS).Assembly);

		public static CultureInfo Culture { get; set; }

		public static string Anchor_InteractionConcrete => ResourceManager.GetString(nameof(Anchor_InteractionConcrete), Culture);

		public static string Anchor_InteractionSteel => ResourceManager.GetString(nameof(Anchor_InteractionSteel), Culture);

		public static string Anchor_Shear => ResourceManager.GetString(nameof(Anchor_Shear), Culture);

		public static string Anchor_ShearBreakout => ResourceManager.GetString(nameof(Anchor_ShearBreakout), Culture);

		public static string Anchor_Shear_LeverArm => ResourceManager.GetString(nameof(Anchor_Shear_LeverArm), Culture);

		public static string Anchor_Tension => ResourceManager.GetString(nameof(Anchor_Tension), Culture);

		public static string Anchor_TensionBreakout => ResourceManager.GetString(nameof(Anchor_TensionBreakout), Culture);

		public static string BoltBear => ResourceManager.GetString(nameof(BoltBear), Culture);

		public static string BoltInterTensShear => ResourceManager.GetString(nameof(BoltInterTensShear), Culture);

		public static string BoltShear => ResourceManager.GetString(nameof(BoltShear), Culture);

		public static string BoltTension => ResourceManager.GetString(nameof(BoltTension), Culture);

		public static string CrtBlockCompRes_IS456_Cl7_34_4 => ResourceManager.GetString(nameof(CrtBlockCompRes_IS456_Cl7_34_4), Culture);

		public static string CrtBlockCompRes_IS800_Cl7_4 => ResourceManager.GetString(nameof(CrtBlockCompRes_IS800_Cl7_4), Culture);

		public static string CrtBlockFrictionCoeff => ResourceManager.GetString(nameof(CrtBlockFrictionCoeff), Culture);

		public static string DetailingBoltEdgeDIst => ResourceManager.GetString(nameof(DetailingBoltEdgeDIst), Culture);

		public static string DetailingDistBetweenBolts => ResourceManager.GetString(nameof(DetailingDistBetweenBolts), Culture);

		public static string PreBoltInterTensShear => ResourceManager.GetString(nameof(PreBoltInterTensShear), Culture);

		public static string PreBoltShear => ResourceManager.GetString(nameof(PreBoltShear), Culture);

		public static string PreBoltTension => ResourceManager.GetString(nameof(PreBoltTension), Culture);

		public static string StandOffCompression => ResourceManager.GetString(nameof(StandOffCompression), Culture);

		public static string StandOffLinearInteractionSteel => ResourceManager.GetString(nameof(StandOffLinearInteractionSteel), Culture);

		public static string WeldRes => ResourceManager.GetString(nameof(WeldRes), Culture);
	}
}
