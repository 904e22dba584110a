namespace SyneLin.Connections.Data
{
	/// <summary>
	/// Unit converter a formula value is written with (see FormulasGenerator.ToStr, which maps the
	/// e-members in this order to the unit converters). The report files name the same converters
	/// under other spellings; each of those is the e-member whose unit the value is shown with,
	/// so numbered spellings keep their ordinal (Type_06_ForceBasicUnits = 6 = eForceConverter).
	/// </summary>
	public enum ConverterType
	{
		eThickness = 0,
		eLenght = 1,
		eLenght3 = 2,
		eLenght4 = 3,
		eArea = 4,
		eAngle = 5,
		eForceConverter = 6,
		eMomentConverter = 7,
		eStressConverter = 8,
		eStiffness = 9,
		eCoeff = 10,
		eCoeff_150 = 11,
		eTemperature = 12,
		eGeometryLength = 13,
		eMassToVolume = 14,
		eShortTimeConverter = 15,

		/// <summary>No converter: ToStr gives null.</summary>
		None = -1,

		// Thickness
		Thickness = eThickness, ThicknessMM = eThickness, ThicknessFormat = eThickness, THICKNESS = eThickness,
		ceThickness = eThickness, thicknesses = eThickness, Type_00_ThicknessBasicUnits = eThickness,
		BoltSize = eThickness, LargeLength = eThickness,

		// Length
		Length = eLenght, LengthFormat = eLenght, LengthType = eLenght, ceLengthInMM = eLenght, Distance = eLenght,
		TYPE_CONNECTORS = eLenght, Type_01_LengthBasicUnits = eLenght, ConverterLength = eLenght,
		forces = eLenght, // every use is a distance shown with the length unit (IS bolt and block formulas)
		Length3 = eLenght3, Length3Format = eLenght3, Volume = eLenght3, SectionModulus = eLenght3, LargeMoment3 = eLenght3,
		Length4 = eLenght4, Length4Format = eLenght4, MomentOfInertia = eLenght4, LargeLength4 = eLenght4,

		// Area
		Area = eArea, AreaFormat = eArea, AreaType = eArea, areas = eArea, ceArea = eArea, ConcreteArea = eArea,
		AnchorTensileArea = eArea, TYPE_STEEL_SECTION = eArea, Type_04_AreaBasicUnits = eArea, _4Digits = eArea,
		_4_100 = eArea, BoltLength = eArea, ConverterArea = eArea,

		// Angle
		Angle = eAngle, _5Digits = eAngle, _5_1000 = eAngle, POSITIVE_FIX4 = eAngle,

		// Force
		Force = eForceConverter, ForceFormat = eForceConverter, ForceType = eForceConverter, ceForce = eForceConverter,
		force3 = eForceConverter, POSITIVE_FIX3 = eForceConverter,
		Type_06_ForceBasicUnits = eForceConverter, _6Digits = eForceConverter, _6_100 = eForceConverter,

		// Moment
		Moment = eMomentConverter, MomentFormat = eMomentConverter, LargeMoment = eMomentConverter, Bending = eMomentConverter,

		// Stress
		Stress = eStressConverter, StressFormat = eStressConverter, StressType = eStressConverter, stresses = eStressConverter,
		ceStress = eStressConverter, ConverterStress = eStressConverter, CSUltimateStress = eStressConverter,
		CSConcreteStrength = eStressConverter, TYPE_ROUNDED = eStressConverter, Type_08_StressBasicUnits = eStressConverter,
		_8Digits = eStressConverter, _8_50_ = eStressConverter,

		// Force per length
		ForcePerLength = eStiffness, POSITIVE_FIX2 = eStiffness,

		// Dimensionless values
		Coefficient = eCoeff, Dimensionless = eCoeff, Unitless = eCoeff, Factor = eCoeff, FactorN = eCoeff, factors = eCoeff,
		Ratio = eCoeff, CheckRatio = eCoeff, CheckValue = eCoeff, Rounded = eCoeff, UnityCheckConverter = eCoeff,
		InteractionRatio = eCoeff, PHI = eCoeff, CoefForceAll = eCoeff, ForThickness = eCoeff, DefaultType = eCoeff,
		Number = eCoeff, Distortion = eCoeff, Const = eCoeff, VLCF = eCoeff, ceP300 = eCoeff, CSSafetyFactor = eCoeff,
		TYPE_SAFETY_FACTORS = eCoeff, OmegaTS_PhiTS_Format = eCoeff, DistanceUnit = eCoeff, _0_101 = eCoeff,
		Type_10_Multiply = eCoeff, _10TightSignificand = eCoeff,

		// Written unrounded
		NoRoundCheckRes = eCoeff_150,

		Temperature = eTemperature,
		Time = eShortTimeConverter,

		/// <summary>Section factor Am/V (per length): ToStr maps no converter to it and gives null.</summary>
		SectionFactor = 16,
	}
}
