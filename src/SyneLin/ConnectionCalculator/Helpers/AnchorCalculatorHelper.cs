using SyneLin.Connections.Data;

namespace SyneLin.ConnectionCalculator.Helpers
{
	/// <summary>
	/// Groups of anchor kinds that the anchorage checks and their report treat alike.
	/// </summary>
	public static class AnchorCalculatorHelper
	{
		public static bool IsStraightAnchor(AnchorType anchorType) => anchorType == AnchorType.Straight;

		public static bool IsGeneralAnchor(AnchorType anchorType) => anchorType == AnchorType.GeneralAnchor;

		public static bool IsHookAnchor(AnchorType anchorType) =>
			anchorType == AnchorType.Hook || anchorType == AnchorType.Hooked90 || anchorType == AnchorType.Hooked180;

		public static bool IsHeadedStudAnchor(AnchorType anchorType) => anchorType == AnchorType.HeadedStud;

		public static bool IsReinforcementAnchor(AnchorType anchorType) => anchorType == AnchorType.Reinforcement;

		public static bool IsRectangularWasherPlateAnchor(AnchorType anchorType) => anchorType == AnchorType.WasherPlateRectangular;

		public static bool IsCircularWasherPlateOrHeadedStudAnchor(AnchorType anchorType) =>
			anchorType == AnchorType.WasherPlateCircular || IsHeadedStudAnchor(anchorType);

		public static bool IsWasherPlateOrHookAnchor(AnchorType anchorType) =>
			anchorType == AnchorType.WasherPlateRectangular || anchorType == AnchorType.WasherPlateCircular || IsHookAnchor(anchorType);

		/// <summary>
		/// Cast in place with the concrete: every kind but those set into drilled holes (post-installed,
		/// resin bonded).
		/// </summary>
		public static bool IsCastInAnchor(AnchorType anchorType) =>
			anchorType != AnchorType.Postinstalled && anchorType != AnchorType.StraightResined && anchorType != AnchorType.TBoltResined;
	}
}
