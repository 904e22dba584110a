/*
 * Lists every section a single connection report can contain. In order, the values run through
 * general data, design, check tables, images, cost, bill of material, summary and title entries.
 */
namespace PrideZa.Connections.Report.Sections;

public enum ItemSection
{
	/// <summary>
	/// UserNote is fixed at zero and each later member counts up by one, so inserting a member
	/// renumbers every member after it; any stored numeric value would then map to a different
	/// section.
	/// </summary>
	UserNote = 0,
	LateralTorsionalRestraint,
	CrossSectionsBrief,
	CrossSectionsDetailed,
	Fasteners,
	LoadEffects,
	UnbalancedForces,
	FoundationBlock,
	FireDesignSettings,

	DesignHeader,
	DesignMembersHeader,
	DesignMembersGeometry,
	DesignMembersForcesAndSupports,
	DesignMaterialsWithImage,

	/// <summary>
	/// Several checks have a table entry and a separate image entry, for example CheckBuckling and
	/// CheckBucklingImage, so each can be selected on its own.
	/// </summary>
	CheckHeader,
	CheckSummary,
	CheckPlates,
	CheckPlatesLocalDeformation,
	CheckTimberBolts,
	CheckBolts,
	CheckPreloadedBolts,
	CheckPins,
	CheckAnchors,
	CheckAnchorsInCompression,
	CheckWelds,
	CheckConcreteBlocks,
	CheckBasePlatesShear,
	CheckBuckling,
	CheckBucklingImage,
	CheckStiffness,
	CheckRotationalStiffnessImage,
	CheckAxialStiffnessImage,
	CheckTotalCapacity,
	CheckTotalCapacityImage,
	CheckFatigueSections,
	CheckFatigueWeldSections,

	DesignImageIsometric,
	DesignImageTop,
	DesignImageFront,
	DesignImageRight,
	CheckImageStrain,
	CheckImageStress,
	CheckImageOverall,
	CheckGalleryImage,
	TemperatureDistributionImage,
	ClippingBoxImages,

	CostEstimation,

	BillOfMaterialTables,
	BillOfMaterialTablesAndImages,
	BillOfMaterialComplete,

	ConnectionSummary,
	ItemChapterTitle,

	PrequalifiedConnection,

	DesignGalleryImage
}
