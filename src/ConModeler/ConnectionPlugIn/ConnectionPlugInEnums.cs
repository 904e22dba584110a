/*
 * Defines the enums the connection plug-in uses for beam segment models, insert points,
 * cross-section filters, part and reference kinds, task and type identifiers, and weld settings.
 * Four of them are [Flags] enums whose members can be OR-ed, and the rest hold one value at a
 * time.
 */
using System;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// LoadedInXYZ is 0, so it has no bit set and HasFlag(LoadedInXYZ) is true for every value.
	/// LoadedInX is 6, the bits of LoadedInXY (4) and LoadedInXZ (2) together, and Rod is 18, which
	/// is bit 16 plus the LoadedInXZ bit.
	/// </summary>
	[Flags]
	public enum BeamSegmentModelType
	{
		LoadedInXYZ = 0,
		LoadedInXY = 4,
		LoadedInXZ = 2,
		LoadedInX = 6,
		Rod = 18,
		LoadedInXYZ_NoBending = 32,
	}

	public enum CoordSystem
	{
		Cartesian = 0,
		Polar = 1,
	}

	[Flags]
	public enum CssOpCmdPropFilter
	{
		Nothing = 0,
		ForUserHide = 1,
		OnlySingleRolled = 2,
		NotGcss = 4,
		I = 8,
		U = 16,
		L = 32,
		T = 64,
	}

	public enum ExternalRefType
	{
		Unknown = 0,
		Material = 1,
		CrossSection = 2,
		BoltAssembly = 3,
		Beam = 4,
		Plate = 5,
		BeamPlate = 6,
	}

	public enum MomentFrameSystem
	{
		Invalid = 0,
		Intermediate = 1,
		Special = 2,
	}

	public enum PrequalifiedConnectionType
	{
		Invalid = 0,
		ReducedBeamSection = 1,
		BoltedUnstiffenedExtendedEndPlate_4E = 2,
		BoltedStiffenedExtendedEndPlate_4ES = 3,
		BoltedStiffenedExtendedEndPlate_8ES = 4,
		BoltedFlangePlate = 5,
		WeldedUnreinforcedFlangeWeldedWeb = 6,
		DoubleTee = 7,
	}

	[Flags]
	public enum RequiredPartType
	{
		None = 0,
		Beam = 1,
		Plate = 2,
		PlateOfBeam = 4,
		WorkPlane = 8,
		ConcreteBlock = 16,
	}

	/// <summary>
	/// The low two bits hold the position, so value &amp; PositionMask gives Start 0, Center 1 or
	/// End 2. Higher bits carry the load type, so 16 | 1 = 17 means LoadedInXY at Center, and
	/// LoadedInX (24) is LoadedInXY (16) plus LoadedInXZ (8).
	/// </summary>
	[Flags]
	public enum SegInsertPointType
	{
		Start = 0,
		Center = 1,
		End = 2,
		PositionMask = 3,
		LoadedInXY = 16,
		LoadedInXZ = 8,
		LoadedInX = 24,
		Rod = 96,
	}

	/// <summary>
	/// These are base ids spaced 50 or 100 apart, not consecutive values.
	/// </summary>
	public enum SubLibItemsIDs
	{
		WeldBaseId = 100,
		PlateDataId = 150,
		AnchoringDataId = 200,
		EndPlateDataId = 250,
		BeamSegmentStubShared = 300,
		FasteningDataId = 400,
	}

	public enum TaskIdent
	{
		connGeometry = 0,
		connLoads = 1,
		connDesign = 2,
		connCheck = 3,
		connReport = 4,
		connBOM = 5,
		steelResults = 6,
		connParameters = 7,
		connFeaModel = 8,
		connMaterials = 9,
		connDissipativeItems = 10,
		connTemperatures = 11,
		connHeader = 12,
	}

	public enum TopoCssFormcode
	{
		None = 0,
		I = 1,
		U = 2,
		L = 3,
		T = 4,
		CH = 5,
		SH = 6,
	}

	public enum TypeIdent
	{
		cnCodeSetup = 0,
		Material = 1,
		cnCss = 2,
		cnBeam = 3,
		cnLoads = 4,
		cnIForces = 5,
		cnOpCommand = 6,
		cnReportSetup = 7,
		cnBoltAssembly = 8,
		CombiSettingsDataConnection = 9,
		cnHeader = 10,
		cnConParameters = 11,
		cnParamModelLinks = 12,
		cnDissipativeItem = 13,
		cnClippingBox = 14,
		cnIForcesPercentage = 15,
		cnCostEstimationResults = 16,
		cnTemperature = 17,
	}

	public enum WeldGeometryType
	{
		Continuous = 0,
		Partial = 1,
		Intermittent = 2,
	}

	public enum WeldOrContact
	{
		Weld = 0,
		Contact = 1,
	}
}
