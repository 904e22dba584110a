/*
 * Defines ready-made tooltip packs for connection settings in the UI. Each pack pairs a translated
 * description from Resources with a one-element array of support-center tags.
 */
namespace PrideZa.ConnectionSharedSettings.UI.Helpers;

using GALVENO.UI.Common.Controls.Tooltip;
using PrideZa.SteelCommon.Translations.SharedSettings;
using PrideZa.SupportCenterConnector;

/// <summary>
/// Each field is initialized once, when the class is first used, and every reader gets that same
/// instance, so changing a pack's Description or Tags changes it everywhere. The two GMNA packs
/// share the geometrically non-linear analysis tag and differ only in their description text.
/// </summary>
public static class ToolTips
{
	/// <summary>
	/// StopAtLimitStrain
	/// </summary>
	public static IdeaToolTipPack ConStopAtLimitStrain = new()
	{
		Description = Resources.StopAtLimitStrainTT,
		Tags = new[] { SupportCenterTags.ConStopAtLimitStrainTooltip }
	};

	/// <summary>
	/// GMNAForHollowSectionConnection
	/// </summary>
	public static IdeaToolTipPack GMNAForHollowSectionConnection = new()
	{
		Description = Resources.AnalysisGNLTT,
		Tags = new[] { SupportCenterTags.ConGeometricallyNonLinearAnalysisTooltip }
	};

	/// <summary>
	/// GMNAForAllConnections
	/// </summary>
	public static IdeaToolTipPack GMNAForAllConnections = new()
	{
		Description = Resources.AnalysisAllGNL,
		Tags = new[] { SupportCenterTags.ConGeometricallyNonLinearAnalysisTooltip }
	};

	/// <summary>
	/// Tooltip for Detailing
	/// </summary>
	public static IdeaToolTipPack ConDetailingTooltip = new()
	{
		Description = Resources.CheckDetailingTT,
		Tags = new[] { SupportCenterTags.ConDetailingTooltip }
	};

	/// <summary>
	/// Tooltip for Local deformation check
	/// </summary>
	public static IdeaToolTipPack ConLocalDeformationCheckTooltip = new()
	{
		Description = Resources.LimitDeformationCheckTT,
		Tags = new[] { SupportCenterTags.ConLocalDeformationCheckTooltip }
	};
}
