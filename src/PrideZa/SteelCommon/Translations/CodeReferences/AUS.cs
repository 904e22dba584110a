using System.Globalization;
using System.Resources;

namespace PrideZa.SteelCommon.Translations.CodeReferences
{
	/// <summary>
	/// Strongly typed access to the AUS resource strings: each property reads its key from the
	/// resources for <see cref="Culture"/>.
	/// </summary>
	public class AUS
	{
		private static ResourceManager resourceManager;

		public static ResourceManager ResourceManager => resourceManager ??= new ResourceManager("PrideZa.SteelCommon.Translations.CodeReferences.AUS", typeof(AUS).Assembly);

		public static CultureInfo Culture { get; set; }

		public static string Anchor_Blowout => ResourceManager.GetString(nameof(Anchor_Blowout), Culture);

		public static string Anchor_InteractionSteel => ResourceManager.GetString(nameof(Anchor_InteractionSteel), Culture);

		public static string Anchor_Pryout => ResourceManager.GetString(nameof(Anchor_Pryout), Culture);

		public static string Anchor_Pullout => ResourceManager.GetString(nameof(Anchor_Pullout), Culture);

		public static string Anchor_Shear => ResourceManager.GetString(nameof(Anchor_Shear), Culture);

		public static string Anchor_ShearBreakout => ResourceManager.GetString(nameof(Anchor_ShearBreakout), Culture);

		public static string Anchor_Shear_LeverArm => ResourceManager.GetString(nameof(Anchor_Shear_LeverArm), Culture);

		public static string Anchor_TensionBreakout => ResourceManager.GetString(nameof(Anchor_TensionBreakout), Culture);

		public static string BasePlateShear => ResourceManager.GetString(nameof(BasePlateShear), Culture);

		public static string BoltAnchorDetailing => ResourceManager.GetString(nameof(BoltAnchorDetailing), Culture);

		public static string BoltBear => ResourceManager.GetString(nameof(BoltBear), Culture);

		public static string BoltInterTensShear => ResourceManager.GetString(nameof(BoltInterTensShear), Culture);

		public static string BoltShear => ResourceManager.GetString(nameof(BoltShear), Culture);

		public static string BoltTension => ResourceManager.GetString(nameof(BoltTension), Culture);

		public static string CrtBearingCapacity => ResourceManager.GetString(nameof(CrtBearingCapacity), Culture);

		public static string CrtBlockBearRes => ResourceManager.GetString(nameof(CrtBlockBearRes), Culture);

		public static string DistanceDiameterEdge => ResourceManager.GetString(nameof(DistanceDiameterEdge), Culture);

		public static string PreBoltFrictionCoeff => ResourceManager.GetString(nameof(PreBoltFrictionCoeff), Culture);

		public static string PreBoltShear => ResourceManager.GetString(nameof(PreBoltShear), Culture);

		public static string PreBoltTension => ResourceManager.GetString(nameof(PreBoltTension), Culture);

		public static string ShearLugBreakout => ResourceManager.GetString(nameof(ShearLugBreakout), Culture);

		public static string StandOffBending => ResourceManager.GetString(nameof(StandOffBending), Culture);

		public static string StandOffCompression => ResourceManager.GetString(nameof(StandOffCompression), Culture);

		public static string StandOffLinearInteractionConcrete => ResourceManager.GetString(nameof(StandOffLinearInteractionConcrete), Culture);

		public static string StandOffLinearInteractionSteel => ResourceManager.GetString(nameof(StandOffLinearInteractionSteel), Culture);

		public static string StandOffShear => ResourceManager.GetString(nameof(StandOffShear), Culture);

		public static string StandOffTension => ResourceManager.GetString(nameof(StandOffTension), Culture);

		public static string WeldRes => ResourceManager.GetString(nameof(WeldRes), Culture);
	}
}
