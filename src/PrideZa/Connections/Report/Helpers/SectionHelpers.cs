using PrideZa.Connections.Report.Sections;

namespace PrideZa.Connections.Report.Helpers
{
	/// <summary>
	/// The item sections of each report kind, in the order the report writes them: the item's title and
	/// summary, its design data, then its checks. The user's report settings trim them afterwards.
	/// </summary>
	public static class SectionHelpers
	{
		public static readonly ItemSection[] DetailedSections =
		{
			ItemSection.ItemChapterTitle,
			ItemSection.ConnectionSummary,
			ItemSection.UserNote,
			ItemSection.DesignHeader,
			ItemSection.DesignImageIsometric,
			ItemSection.DesignImageTop,
			ItemSection.DesignImageFront,
			ItemSection.DesignImageRight,
			ItemSection.ClippingBoxImages,
			ItemSection.DesignGalleryImage,
			ItemSection.DesignMembersHeader,
			ItemSection.DesignMembersGeometry,
			ItemSection.DesignMembersForcesAndSupports,
			ItemSection.LateralTorsionalRestraint,
			ItemSection.CrossSectionsBrief,
			ItemSection.CrossSectionsDetailed,
			ItemSection.Fasteners,
			ItemSection.FoundationBlock,
			ItemSection.LoadEffects,
			ItemSection.UnbalancedForces,
			ItemSection.CheckHeader,
			ItemSection.CheckSummary,
			ItemSection.CheckImageOverall,
			ItemSection.CheckImageStress,
			ItemSection.CheckGalleryImage,
			ItemSection.CheckPlates,
			ItemSection.CheckPlatesLocalDeformation,
			ItemSection.CheckTimberBolts,
			ItemSection.CheckBolts,
			ItemSection.CheckPreloadedBolts,
			ItemSection.CheckPins,
			ItemSection.CheckAnchors,
			ItemSection.CheckAnchorsInCompression,
			ItemSection.CheckWelds,
			ItemSection.CheckConcreteBlocks,
			ItemSection.CheckBasePlatesShear,
			ItemSection.CheckBuckling,
			ItemSection.CheckBucklingImage,
			ItemSection.PrequalifiedConnection,
			ItemSection.CostEstimation,
			ItemSection.BillOfMaterialTables,
			ItemSection.BillOfMaterialTablesAndImages,
		};

		public static readonly ItemSection[] DetailedFireSections =
		{
			ItemSection.ItemChapterTitle,
			ItemSection.ConnectionSummary,
			ItemSection.UserNote,
			ItemSection.DesignHeader,
			ItemSection.DesignImageIsometric,
			ItemSection.DesignImageTop,
			ItemSection.DesignImageFront,
			ItemSection.DesignImageRight,
			ItemSection.ClippingBoxImages,
			ItemSection.DesignGalleryImage,
			ItemSection.DesignMembersHeader,
			ItemSection.DesignMembersGeometry,
			ItemSection.DesignMembersForcesAndSupports,
			ItemSection.LateralTorsionalRestraint,
			ItemSection.CrossSectionsBrief,
			ItemSection.CrossSectionsDetailed,
			ItemSection.Fasteners,
			ItemSection.FoundationBlock,
			ItemSection.LoadEffects,
			ItemSection.FireDesignSettings,
			ItemSection.CheckHeader,
			ItemSection.CheckSummary,
			ItemSection.CheckImageOverall,
			ItemSection.CheckImageStress,
			ItemSection.TemperatureDistributionImage,
			ItemSection.CheckGalleryImage,
			ItemSection.CheckPlates,
			ItemSection.CheckBolts,
			ItemSection.CheckPreloadedBolts,
			ItemSection.CheckPins,
			ItemSection.CheckAnchors,
			ItemSection.CheckAnchorsInCompression,
			ItemSection.CheckWelds,
			ItemSection.CheckConcreteBlocks,
			ItemSection.CheckBasePlatesShear,
			ItemSection.CostEstimation,
			ItemSection.BillOfMaterialTables,
			ItemSection.BillOfMaterialTablesAndImages,
		};

		public static readonly ItemSection[] DetailedStiffnessSections =
		{
			ItemSection.ItemChapterTitle,
			ItemSection.ConnectionSummary,
			ItemSection.UserNote,
			ItemSection.DesignHeader,
			ItemSection.DesignImageIsometric,
			ItemSection.DesignImageTop,
			ItemSection.DesignImageFront,
			ItemSection.DesignImageRight,
			ItemSection.ClippingBoxImages,
			ItemSection.DesignGalleryImage,
			ItemSection.DesignMembersHeader,
			ItemSection.DesignMembersGeometry,
			ItemSection.DesignMembersForcesAndSupports,
			ItemSection.CrossSectionsBrief,
			ItemSection.CrossSectionsDetailed,
			ItemSection.Fasteners,
			ItemSection.FoundationBlock,
			ItemSection.LoadEffects,
			ItemSection.CheckHeader,
			ItemSection.CheckStiffness,
			ItemSection.CheckRotationalStiffnessImage,
			ItemSection.CheckAxialStiffnessImage,
			ItemSection.CostEstimation,
			ItemSection.BillOfMaterialTables,
			ItemSection.BillOfMaterialTablesAndImages,
		};

		public static readonly ItemSection[] DetailedTotalCapacitySections =
		{
			ItemSection.ItemChapterTitle,
			ItemSection.ConnectionSummary,
			ItemSection.UserNote,
			ItemSection.DesignHeader,
			ItemSection.DesignImageIsometric,
			ItemSection.DesignImageTop,
			ItemSection.DesignImageFront,
			ItemSection.DesignImageRight,
			ItemSection.ClippingBoxImages,
			ItemSection.DesignGalleryImage,
			ItemSection.DesignMembersHeader,
			ItemSection.DesignMembersGeometry,
			ItemSection.DesignMembersForcesAndSupports,
			ItemSection.CrossSectionsBrief,
			ItemSection.CrossSectionsDetailed,
			ItemSection.Fasteners,
			ItemSection.FoundationBlock,
			ItemSection.LoadEffects,
			ItemSection.CheckHeader,
			ItemSection.CheckTotalCapacity,
			ItemSection.CheckTotalCapacityImage,
			ItemSection.CostEstimation,
			ItemSection.BillOfMaterialTables,
			ItemSection.BillOfMaterialTablesAndImages,
		};

		public static readonly ItemSection[] DetailedFatigueSections =
		{
			ItemSection.ItemChapterTitle,
			ItemSection.ConnectionSummary,
			ItemSection.UserNote,
			ItemSection.DesignHeader,
			ItemSection.DesignImageIsometric,
			ItemSection.DesignImageTop,
			ItemSection.DesignImageFront,
			ItemSection.DesignImageRight,
			ItemSection.ClippingBoxImages,
			ItemSection.DesignGalleryImage,
			ItemSection.DesignMembersHeader,
			ItemSection.DesignMembersGeometry,
			ItemSection.DesignMembersForcesAndSupports,
			ItemSection.CrossSectionsBrief,
			ItemSection.CrossSectionsDetailed,
			ItemSection.Fasteners,
			ItemSection.FoundationBlock,
			ItemSection.LoadEffects,
			ItemSection.CheckHeader,
			ItemSection.CheckSummary,
			ItemSection.CheckImageOverall,
			ItemSection.CheckImageStress,
			ItemSection.CheckGalleryImage,
			ItemSection.CheckFatigueSections,
			ItemSection.CheckFatigueWeldSections,
			ItemSection.CheckBolts,
			ItemSection.CheckAnchors,
			ItemSection.CostEstimation,
			ItemSection.BillOfMaterialTables,
			ItemSection.BillOfMaterialTablesAndImages,
		};

		public static readonly ItemSection[] NoPictures =
		{
			ItemSection.ItemChapterTitle,
			ItemSection.ConnectionSummary,
			ItemSection.UserNote,
			ItemSection.DesignHeader,
			ItemSection.DesignMembersHeader,
			ItemSection.DesignMembersGeometry,
			ItemSection.DesignMembersForcesAndSupports,
			ItemSection.LateralTorsionalRestraint,
			ItemSection.CrossSectionsBrief,
			ItemSection.Fasteners,
			ItemSection.FoundationBlock,
			ItemSection.LoadEffects,
			ItemSection.UnbalancedForces,
			ItemSection.CheckHeader,
			ItemSection.CheckSummary,
			ItemSection.CheckPlates,
			ItemSection.CheckPlatesLocalDeformation,
			ItemSection.CheckTimberBolts,
			ItemSection.CheckBolts,
			ItemSection.CheckPreloadedBolts,
			ItemSection.CheckPins,
			ItemSection.CheckAnchors,
			ItemSection.CheckAnchorsInCompression,
			ItemSection.CheckWelds,
			ItemSection.CheckConcreteBlocks,
			ItemSection.CheckBasePlatesShear,
			ItemSection.CheckBuckling,
			ItemSection.PrequalifiedConnection,
			ItemSection.CostEstimation,
			ItemSection.BillOfMaterialTables,
		};

		public static readonly ItemSection[] OnePageSections =
		{
			ItemSection.ItemChapterTitle,
			ItemSection.ConnectionSummary,
			ItemSection.DesignImageIsometric,
			ItemSection.CrossSectionsBrief,
			ItemSection.LoadEffects,
			ItemSection.CheckSummary,
			ItemSection.CheckImageOverall,
		};

		public static readonly ItemSection[] OnePageStiffnessSections =
		{
			ItemSection.ItemChapterTitle,
			ItemSection.ConnectionSummary,
			ItemSection.DesignImageIsometric,
			ItemSection.CrossSectionsBrief,
			ItemSection.LoadEffects,
			ItemSection.CheckStiffness,
			ItemSection.CheckRotationalStiffnessImage,
		};

		public static readonly ItemSection[] OnePageTotalCapacitySections =
		{
			ItemSection.ItemChapterTitle,
			ItemSection.ConnectionSummary,
			ItemSection.DesignImageIsometric,
			ItemSection.CrossSectionsBrief,
			ItemSection.LoadEffects,
			ItemSection.CheckTotalCapacity,
			ItemSection.CheckTotalCapacityImage,
		};

		public static readonly ItemSection[] OnePageFatigueSections =
		{
			ItemSection.ItemChapterTitle,
			ItemSection.ConnectionSummary,
			ItemSection.DesignImageIsometric,
			ItemSection.CrossSectionsBrief,
			ItemSection.LoadEffects,
			ItemSection.CheckSummary,
			ItemSection.CheckFatigueSections,
			ItemSection.CheckFatigueWeldSections,
		};

		public static readonly ItemSection[] BillOfMaterialSections =
		{
			ItemSection.ItemChapterTitle,
			ItemSection.BillOfMaterialComplete,
		};
	}
}
