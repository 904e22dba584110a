using System.Globalization;
using System.Resources;

namespace ConModeler.Properties
{
	/// <summary>
	/// Strongly typed access to the Resources resource strings: each property reads its key from the
	/// resources for <see cref="Culture"/>.
	/// </summary>
	public class Resources
	{
		private static ResourceManager resourceManager;

		public static ResourceManager ResourceManager => resourceManager ??= new ResourceManager("ConModeler.Properties.Resources", typeof(Resources).Assembly);

		public static CultureInfo Culture { get; set; }

		public static string AD_AutomaticDesignCanHaveBadResults => ResourceManager.GetString(nameof(AD_AutomaticDesignCanHaveBadResults), Culture);

		public static string AD_AutomaticDesignIsNotPossible => ResourceManager.GetString(nameof(AD_AutomaticDesignIsNotPossible), Culture);

		public static string Analysis => ResourceManager.GetString(nameof(Analysis), Culture);

		public static string AnalysisGNLTT => ResourceManager.GetString(nameof(AnalysisGNLTT), Culture);

		public static string AnalysisType_FireResistance => ResourceManager.GetString(nameof(AnalysisType_FireResistance), Culture);

		public static string AnalysisType_HorizontalTying => ResourceManager.GetString(nameof(AnalysisType_HorizontalTying), Culture);

		public static string AnalysisType_MaxCapacity => ResourceManager.GetString(nameof(AnalysisType_MaxCapacity), Culture);

		public static string AnalysisType_Stiffness => ResourceManager.GetString(nameof(AnalysisType_Stiffness), Culture);

		public static string AnalysisType_StresStrain => ResourceManager.GetString(nameof(AnalysisType_StresStrain), Culture);

		public static string AnalysisType_TotalCapacity => ResourceManager.GetString(nameof(AnalysisType_TotalCapacity), Culture);

		public static string AnchorStiffCalcLengthExplanation => ResourceManager.GetString(nameof(AnchorStiffCalcLengthExplanation), Culture);

		public static string AnchorsCaption => ResourceManager.GetString(nameof(AnchorsCaption), Culture);

		public static string Applied => ResourceManager.GetString(nameof(Applied), Culture);

		public static string ApplyPlasticWeldElements => ResourceManager.GetString(nameof(ApplyPlasticWeldElements), Culture);

		public static string Beam0ShallBeConnectedToColumnFlangeByOneBoltGridOnEndPlate => ResourceManager.GetString(nameof(Beam0ShallBeConnectedToColumnFlangeByOneBoltGridOnEndPlate), Culture);

		public static string Beam0ShallHaveOneFinPlateWeldedToColumnFlange => ResourceManager.GetString(nameof(Beam0ShallHaveOneFinPlateWeldedToColumnFlange), Culture);

		public static string Beam0ShallHaveThreeFinPlatesForBFPType => ResourceManager.GetString(nameof(Beam0ShallHaveThreeFinPlatesForBFPType), Culture);

		public static string Bearing => ResourceManager.GetString(nameof(Bearing), Culture);

		public static string BeginCaption => ResourceManager.GetString(nameof(BeginCaption), Culture);

		public static string BoltDetailingGeometryVerticalEdgeDistancePb => ResourceManager.GetString(nameof(BoltDetailingGeometryVerticalEdgeDistancePb), Culture);

		public static string BoltDetailingGeometryVerticalEdgeDistancePfiPfo => ResourceManager.GetString(nameof(BoltDetailingGeometryVerticalEdgeDistancePfiPfo), Culture);

		public static string BoltDiameter => ResourceManager.GetString(nameof(BoltDiameter), Culture);

		public static string BoltDiameter0In1ShallBe2 => ResourceManager.GetString(nameof(BoltDiameter0In1ShallBe2), Culture);

		public static string BoltGridAroundBeamWebShallBeSymmetrical => ResourceManager.GetString(nameof(BoltGridAroundBeamWebShallBeSymmetrical), Culture);

		public static string BoltGridCount => ResourceManager.GetString(nameof(BoltGridCount), Culture);

		public static string BoltGridDetailing => ResourceManager.GetString(nameof(BoltGridDetailing), Culture);

		public static string BoltGridGrade => ResourceManager.GetString(nameof(BoltGridGrade), Culture);

		public static string BoltGridHorizontalGage => ResourceManager.GetString(nameof(BoltGridHorizontalGage), Culture);

		public static string BoltGridHorizontalSymmetry => ResourceManager.GetString(nameof(BoltGridHorizontalSymmetry), Culture);

		public static string BoltGridVerticalDistancePb => ResourceManager.GetString(nameof(BoltGridVerticalDistancePb), Culture);

		public static string BoltGridVerticalEdgeDistancePfiPfo => ResourceManager.GetString(nameof(BoltGridVerticalEdgeDistancePfiPfo), Culture);

		public static string BoltGroupLength => ResourceManager.GetString(nameof(BoltGroupLength), Culture);

		public static string BoltGroupLength0In1ShallBe2 => ResourceManager.GetString(nameof(BoltGroupLength0In1ShallBe2), Culture);

		public static string BoltMaxGripLengthTT => ResourceManager.GetString(nameof(BoltMaxGripLengthTT), Culture);

		public static string Bolts => ResourceManager.GetString(nameof(Bolts), Culture);

		public static string BoltsDetailing => ResourceManager.GetString(nameof(BoltsDetailing), Culture);

		public static string BoltsDetailingGeometryHorizontalGage => ResourceManager.GetString(nameof(BoltsDetailingGeometryHorizontalGage), Culture);

		public static string BoltsDistanceRatioGtbBetweenTwoRowsOnStubColumnFlangeAndStubFlangeThick0For1ShallBe2 => ResourceManager.GetString(nameof(BoltsDistanceRatioGtbBetweenTwoRowsOnStubColumnFlangeAndStubFlangeThick0For1ShallBe2), Culture);

		public static string BoltsTimber => ResourceManager.GetString(nameof(BoltsTimber), Culture);

		public static string Buckling => ResourceManager.GetString(nameof(Buckling), Culture);

		public static string CheckDetailing_HK => ResourceManager.GetString(nameof(CheckDetailing_HK), Culture);

		public static string CleatPlate0BoltGridShallBeArrangedSymmetricallyAroundBeamAxisIn2BoltPerRow => ResourceManager.GetString(nameof(CleatPlate0BoltGridShallBeArrangedSymmetricallyAroundBeamAxisIn2BoltPerRow), Culture);

		public static string CleatPlate0BoltGridShallBeArrangedSymmetricallyAroundBeamFlangeAxisAndColumnAxisIn2HorizontalRows => ResourceManager.GetString(nameof(CleatPlate0BoltGridShallBeArrangedSymmetricallyAroundBeamFlangeAxisAndColumnAxisIn2HorizontalRows), Culture);

		public static string CleatPlate0ShallBeConnectedToBeamBySameBoltGradeA325A490A490MOrA325M => ResourceManager.GetString(nameof(CleatPlate0ShallBeConnectedToBeamBySameBoltGradeA325A490A490MOrA325M), Culture);

		public static string Cmd_Beam_Rotation => ResourceManager.GetString(nameof(Cmd_Beam_Rotation), Culture);

		public static string Cmd_Depth => ResourceManager.GetString(nameof(Cmd_Depth), Culture);

		public static string Cmd_DepthTT => ResourceManager.GetString(nameof(Cmd_DepthTT), Culture);

		public static string Cmd_Dimension_D1 => ResourceManager.GetString(nameof(Cmd_Dimension_D1), Culture);

		public static string Cmd_Dimension_D1TT => ResourceManager.GetString(nameof(Cmd_Dimension_D1TT), Culture);

		public static string Cmd_Dimension_D2 => ResourceManager.GetString(nameof(Cmd_Dimension_D2), Culture);

		public static string Cmd_PltCut_RemainingPart => ResourceManager.GetString(nameof(Cmd_PltCut_RemainingPart), Culture);

		public static string Cmd_PltCut_RemainingPartTT => ResourceManager.GetString(nameof(Cmd_PltCut_RemainingPartTT), Culture);

		public static string Cmd_Plt_MaterialTT => ResourceManager.GetString(nameof(Cmd_Plt_MaterialTT), Culture);

		public static string Cmd_Plt_ThicknessTT => ResourceManager.GetString(nameof(Cmd_Plt_ThicknessTT), Culture);

		public static string Cmd_PositionX => ResourceManager.GetString(nameof(Cmd_PositionX), Culture);

		public static string Cmd_Width => ResourceManager.GetString(nameof(Cmd_Width), Culture);

		public static string Cmd_WidthTT => ResourceManager.GetString(nameof(Cmd_WidthTT), Culture);

		public static string ColumnWebDoublerPlateShallBeSymetricalToBeam0Axis => ResourceManager.GetString(nameof(ColumnWebDoublerPlateShallBeSymetricalToBeam0Axis), Culture);

		public static string ConcreteBlock => ResourceManager.GetString(nameof(ConcreteBlock), Culture);

		public static string ConnectedTo => ResourceManager.GetString(nameof(ConnectedTo), Culture);

		public static string ConnectedToColumnFlange => ResourceManager.GetString(nameof(ConnectedToColumnFlange), Culture);

		public static string ConnectionType => ResourceManager.GetString(nameof(ConnectionType), Culture);

		public static string ContinuationPlatesWeldsTowardsWebShallBeCJPOrFillet => ResourceManager.GetString(nameof(ContinuationPlatesWeldsTowardsWebShallBeCJPOrFillet), Culture);

		public static string ContinuityPlates => ResourceManager.GetString(nameof(ContinuityPlates), Culture);

		public static string ContinuityPlatesAtColumnThick0ShallBeBeamFlangeThick1 => ResourceManager.GetString(nameof(ContinuityPlatesAtColumnThick0ShallBeBeamFlangeThick1), Culture);

		public static string ContinuityPlatesShallBeInPlaneBeam0Flanges => ResourceManager.GetString(nameof(ContinuityPlatesShallBeInPlaneBeam0Flanges), Culture);

		public static string ContinuityPlatesShallBeProvidedAtTheColumn0 => ResourceManager.GetString(nameof(ContinuityPlatesShallBeProvidedAtTheColumn0), Culture);

		public static string ContinuityPlatesShallBeSymmetricalAroundBeamAndColumnAxis => ResourceManager.GetString(nameof(ContinuityPlatesShallBeSymmetricalAroundBeamAndColumnAxis), Culture);

		public static string ContinuityPlatesSummaryWidth0AtColumn1ShallBe2 => ResourceManager.GetString(nameof(ContinuityPlatesSummaryWidth0AtColumn1ShallBe2), Culture);

		public static string ContinuityPlatesThickness0AtColumn1ShallBe2 => ResourceManager.GetString(nameof(ContinuityPlatesThickness0AtColumn1ShallBe2), Culture);

		public static string CostEstimationInfoMsgGeometryErrors => ResourceManager.GetString(nameof(CostEstimationInfoMsgGeometryErrors), Culture);

		public static string CostEstimationInfoMsgMaterialMissing => ResourceManager.GetString(nameof(CostEstimationInfoMsgMaterialMissing), Culture);

		public static string CostEstimationInfoMsgUndefinedObject => ResourceManager.GetString(nameof(CostEstimationInfoMsgUndefinedObject), Culture);

		public static string CostEstimationInfoMsgUnitCostMissing => ResourceManager.GetString(nameof(CostEstimationInfoMsgUnitCostMissing), Culture);

		public static string DepthC => ResourceManager.GetString(nameof(DepthC), Culture);

		public static string DepthOf0ShallBe1 => ResourceManager.GetString(nameof(DepthOf0ShallBe1), Culture);

		public static string DepthOf0ShallBe1And2 => ResourceManager.GetString(nameof(DepthOf0ShallBe1And2), Culture);

		public static string DesignCode => ResourceManager.GetString(nameof(DesignCode), Culture);

		public static string DissipativeBeam0HasNotAllowedGeometryOutline => ResourceManager.GetString(nameof(DissipativeBeam0HasNotAllowedGeometryOutline), Culture);

		public static string DissipativeBeam0HasNotAllowedOpeningInTheGeometry => ResourceManager.GetString(nameof(DissipativeBeam0HasNotAllowedOpeningInTheGeometry), Culture);

		public static string DissipativeBeam0ShallBeBoltedOnlyToFinPlateAndCleatsAndThenConnectedToColumnFlange => ResourceManager.GetString(nameof(DissipativeBeam0ShallBeBoltedOnlyToFinPlateAndCleatsAndThenConnectedToColumnFlange), Culture);

		public static string DissipativeBeam0ShallBeBoltedOnlyToFinPlateAndThenWeldedToColumn => ResourceManager.GetString(nameof(DissipativeBeam0ShallBeBoltedOnlyToFinPlateAndThenWeldedToColumn), Culture);

		public static string DissipativeBeam0ShallBeBoltedOnlyToFinPlatesAndThenWeldedToColumn => ResourceManager.GetString(nameof(DissipativeBeam0ShallBeBoltedOnlyToFinPlatesAndThenWeldedToColumn), Culture);

		public static string DissipativeBeam0ShallBeConnectedToColumnByTwoTShapeCleats => ResourceManager.GetString(nameof(DissipativeBeam0ShallBeConnectedToColumnByTwoTShapeCleats), Culture);

		public static string DissipativeBeam0ShallBeWeldedOnlyToColumn => ResourceManager.GetString(nameof(DissipativeBeam0ShallBeWeldedOnlyToColumn), Culture);

		public static string DissipativeBeam0ShallBeWeldedOnlyToColumnAndFinPlate => ResourceManager.GetString(nameof(DissipativeBeam0ShallBeWeldedOnlyToColumnAndFinPlate), Culture);

		public static string DissipativeBeam0ShallBeWeldedOnlyToEndPlate => ResourceManager.GetString(nameof(DissipativeBeam0ShallBeWeldedOnlyToEndPlate), Culture);

		public static string DissipativeBeam0ShallBeWeldedOnlyToEndPlateAndItsStiffeners => ResourceManager.GetString(nameof(DissipativeBeam0ShallBeWeldedOnlyToEndPlateAndItsStiffeners), Culture);

		public static string DissipativeBeam0ShallNotBeBolted => ResourceManager.GetString(nameof(DissipativeBeam0ShallNotBeBolted), Culture);

		public static string DistanceA => ResourceManager.GetString(nameof(DistanceA), Culture);

		public static string DoublerPlates => ResourceManager.GetString(nameof(DoublerPlates), Culture);

		public static string DoublerPlatesAtColumnThick0ShallBe1 => ResourceManager.GetString(nameof(DoublerPlatesAtColumnThick0ShallBe1), Culture);

		public static string DoublerPlatesCountShallBeMaximalOneFromEachSideOfColumn0Web => ResourceManager.GetString(nameof(DoublerPlatesCountShallBeMaximalOneFromEachSideOfColumn0Web), Culture);

		public static string DoublerPlatesForColumn0ShallBeProvidedColumnWebThickness1Is2 => ResourceManager.GetString(nameof(DoublerPlatesForColumn0ShallBeProvidedColumnWebThickness1Is2), Culture);

		public static string DoublerPlatesHeight0ShallBe1 => ResourceManager.GetString(nameof(DoublerPlatesHeight0ShallBe1), Culture);

		public static string DoublerPlatesHeightShallBe0 => ResourceManager.GetString(nameof(DoublerPlatesHeightShallBe0), Culture);

		public static string Encasement => ResourceManager.GetString(nameof(Encasement), Culture);

		public static string EncasementContour => ResourceManager.GetString(nameof(EncasementContour), Culture);

		public static string EncasementHollow => ResourceManager.GetString(nameof(EncasementHollow), Culture);

		public static string End => ResourceManager.GetString(nameof(End), Culture);

		public static string EndPlate => ResourceManager.GetString(nameof(EndPlate), Culture);

		public static string EndPlate0BoltGridHorizontalGage1ShallBe2 => ResourceManager.GetString(nameof(EndPlate0BoltGridHorizontalGage1ShallBe2), Culture);

		public static string EndPlate0BoltGridHorizontalGage1ShallBe2And3 => ResourceManager.GetString(nameof(EndPlate0BoltGridHorizontalGage1ShallBe2And3), Culture);

		public static string EndPlate0BoltGridVerticalDistanceFromFlangeEdge1ShallBe2 => ResourceManager.GetString(nameof(EndPlate0BoltGridVerticalDistanceFromFlangeEdge1ShallBe2), Culture);

		public static string EndPlate0BoltGridVerticalDistanceFromFlangeEdge1ShallBe2And3 => ResourceManager.GetString(nameof(EndPlate0BoltGridVerticalDistanceFromFlangeEdge1ShallBe2And3), Culture);

		public static string EndPlate0BoltGridVerticalDistancePbOuterBolts1ShallBe2 => ResourceManager.GetString(nameof(EndPlate0BoltGridVerticalDistancePbOuterBolts1ShallBe2), Culture);

		public static string EndPlate0BoltGridVerticalDistancePbOuterBolts1ShallBe2And3 => ResourceManager.GetString(nameof(EndPlate0BoltGridVerticalDistancePbOuterBolts1ShallBe2And3), Culture);

		public static string EndPlate0ShallBeConnectedToColumnFlangeByOneBoltGradeA325A325A325MA490A490MF1852OrF2280 => ResourceManager.GetString(nameof(EndPlate0ShallBeConnectedToColumnFlangeByOneBoltGradeA325A325A325MA490A490MF1852OrF2280), Culture);

		public static string EndPlate0ShallBeConnectedToColumnFlangeByOneBoltGridForDetailingCheck => ResourceManager.GetString(nameof(EndPlate0ShallBeConnectedToColumnFlangeByOneBoltGridForDetailingCheck), Culture);

		public static string EquilibriumNO => ResourceManager.GetString(nameof(EquilibriumNO), Culture);

		public static string EquilibriumYes => ResourceManager.GetString(nameof(EquilibriumYes), Culture);

		public static string FinPlate => ResourceManager.GetString(nameof(FinPlate), Culture);

		public static string FinPlate0BoltGridShallBeArrangedSymmetricallyAroundBeamAxisIn2BoltPerRow => ResourceManager.GetString(nameof(FinPlate0BoltGridShallBeArrangedSymmetricallyAroundBeamAxisIn2BoltPerRow), Culture);

		public static string FinPlate0BoltGridShallHaveStandardHoles => ResourceManager.GetString(nameof(FinPlate0BoltGridShallHaveStandardHoles), Culture);

		public static string FinPlate0BoltsThreadShallBeExcludedFromTheShearPlane => ResourceManager.GetString(nameof(FinPlate0BoltsThreadShallBeExcludedFromTheShearPlane), Culture);

		public static string FinPlate0HolesShallBeStandardOrShortSlottedSlottedParallelToBeamAxis => ResourceManager.GetString(nameof(FinPlate0HolesShallBeStandardOrShortSlottedSlottedParallelToBeamAxis), Culture);

		public static string FinPlate0ShallBeConnectedToBeamByOneBoltGridForDetailingCheck => ResourceManager.GetString(nameof(FinPlate0ShallBeConnectedToBeamByOneBoltGridForDetailingCheck), Culture);

		public static string FinPlate0ShallBeConnectedToBeamBySameBoltGradeA490A490MOrF2280 => ResourceManager.GetString(nameof(FinPlate0ShallBeConnectedToBeamBySameBoltGradeA490A490MOrF2280), Culture);

		public static string FinPlate0ShallHaveMaterialA36OrA572Gr50 => ResourceManager.GetString(nameof(FinPlate0ShallHaveMaterialA36OrA572Gr50), Culture);

		public static string FinPlateDetails => ResourceManager.GetString(nameof(FinPlateDetails), Culture);

		public static string FinPlateOnTopAndBottomFlangeOnDissipativeBeam0ShallBeIdentical => ResourceManager.GetString(nameof(FinPlateOnTopAndBottomFlangeOnDissipativeBeam0ShallBeIdentical), Culture);

		public static string FinPlateThick0OnBeam1ShallBe2 => ResourceManager.GetString(nameof(FinPlateThick0OnBeam1ShallBe2), Culture);

		public static string FireCurve => ResourceManager.GetString(nameof(FireCurve), Culture);

		public static string FireCurveType => ResourceManager.GetString(nameof(FireCurveType), Culture);

		public static string FireCurveTypeAISCStandard => ResourceManager.GetString(nameof(FireCurveTypeAISCStandard), Culture);

		public static string FireCurveTypeENExternal => ResourceManager.GetString(nameof(FireCurveTypeENExternal), Culture);

		public static string FireCurveTypeENHydrocarbon => ResourceManager.GetString(nameof(FireCurveTypeENHydrocarbon), Culture);

		public static string FireCurveTypeENStandard => ResourceManager.GetString(nameof(FireCurveTypeENStandard), Culture);

		public static string FireProtection => ResourceManager.GetString(nameof(FireProtection), Culture);

		public static string FireResistanceClass => ResourceManager.GetString(nameof(FireResistanceClass), Culture);

		public static string FlangeSlenderness => ResourceManager.GetString(nameof(FlangeSlenderness), Culture);

		public static string FlangeThickness => ResourceManager.GetString(nameof(FlangeThickness), Culture);

		public static string FlangeThicknessOf0ShallBe1 => ResourceManager.GetString(nameof(FlangeThicknessOf0ShallBe1), Culture);

		public static string FlangeThicknessOf0ShallBe1And2 => ResourceManager.GetString(nameof(FlangeThicknessOf0ShallBe1And2), Culture);

		public static string ForceResultant => ResourceManager.GetString(nameof(ForceResultant), Culture);

		public static string FreeFromOtherEquipment => ResourceManager.GetString(nameof(FreeFromOtherEquipment), Culture);

		public static string Fulfilled => ResourceManager.GetString(nameof(Fulfilled), Culture);

		public static string Geometry => ResourceManager.GetString(nameof(Geometry), Culture);

		public static string GeometryBoltGrade => ResourceManager.GetString(nameof(GeometryBoltGrade), Culture);

		public static string GeometryWelding => ResourceManager.GetString(nameof(GeometryWelding), Culture);

		public static string Guss_Alignment => ResourceManager.GetString(nameof(Guss_Alignment), Culture);

		public static string Guss_BottomObjType => ResourceManager.GetString(nameof(Guss_BottomObjType), Culture);

		public static string Guss_BottomObjTypeTT => ResourceManager.GetString(nameof(Guss_BottomObjTypeTT), Culture);

		public static string Guss_BottomObject => ResourceManager.GetString(nameof(Guss_BottomObject), Culture);

		public static string Guss_BottomObjectTT => ResourceManager.GetString(nameof(Guss_BottomObjectTT), Culture);

		public static string Guss_Connection => ResourceManager.GetString(nameof(Guss_Connection), Culture);

		public static string Guss_GapTT => ResourceManager.GetString(nameof(Guss_GapTT), Culture);

		public static string Guss_MemberPlates => ResourceManager.GetString(nameof(Guss_MemberPlates), Culture);

		public static string Guss_MemberPlatesTT => ResourceManager.GetString(nameof(Guss_MemberPlatesTT), Culture);

		public static string Guss_Members => ResourceManager.GetString(nameof(Guss_Members), Culture);

		public static string Guss_MembersTT => ResourceManager.GetString(nameof(Guss_MembersTT), Culture);

		public static string Guss_Plates => ResourceManager.GetString(nameof(Guss_Plates), Culture);

		public static string Guss_PlatesTT => ResourceManager.GetString(nameof(Guss_PlatesTT), Culture);

		public static string Guss_PltShapeTT => ResourceManager.GetString(nameof(Guss_PltShapeTT), Culture);

		public static string Guss_ShiftingCaption => ResourceManager.GetString(nameof(Guss_ShiftingCaption), Culture);

		public static string Guss_ShiftingTT => ResourceManager.GetString(nameof(Guss_ShiftingTT), Culture);

		public static string Guss_SideObjType => ResourceManager.GetString(nameof(Guss_SideObjType), Culture);

		public static string Guss_SideObjTypeTT => ResourceManager.GetString(nameof(Guss_SideObjTypeTT), Culture);

		public static string Guss_SideObject => ResourceManager.GetString(nameof(Guss_SideObject), Culture);

		public static string Guss_SideObjectTT => ResourceManager.GetString(nameof(Guss_SideObjectTT), Culture);

		public static string GussetWeldTT => ResourceManager.GetString(nameof(GussetWeldTT), Culture);

		public static string HeightCaption => ResourceManager.GetString(nameof(HeightCaption), Culture);

		public static string HeightOf0Shall1 => ResourceManager.GetString(nameof(HeightOf0Shall1), Culture);

		public static string IdenticalPlates => ResourceManager.GetString(nameof(IdenticalPlates), Culture);

		public static string IdenticalTopAndBottomPlates => ResourceManager.GetString(nameof(IdenticalTopAndBottomPlates), Culture);

		public static string InsideWeldLength => ResourceManager.GetString(nameof(InsideWeldLength), Culture);

		public static string InvalidStringFormat => ResourceManager.GetString(nameof(InvalidStringFormat), Culture);

		public static string Landings => ResourceManager.GetString(nameof(Landings), Culture);

		public static string LandingsOf0ShallBe1 => ResourceManager.GetString(nameof(LandingsOf0ShallBe1), Culture);

		public static string LegSizeOfFilletWeld0Shall1 => ResourceManager.GetString(nameof(LegSizeOfFilletWeld0Shall1), Culture);

		public static string Length => ResourceManager.GetString(nameof(Length), Culture);

		public static string LengthB => ResourceManager.GetString(nameof(LengthB), Culture);

		public static string LengthOf0ShallBe1 => ResourceManager.GetString(nameof(LengthOf0ShallBe1), Culture);

		public static string LidWeldCaption => ResourceManager.GetString(nameof(LidWeldCaption), Culture);

		public static string LidWeldTT => ResourceManager.GetString(nameof(LidWeldTT), Culture);

		public static string LimitPlasticStrain => ResourceManager.GetString(nameof(LimitPlasticStrain), Culture);

		public static string LoadEffects => ResourceManager.GetString(nameof(LoadEffects), Culture);

		public static string LocDeformation => ResourceManager.GetString(nameof(LocDeformation), Culture);

		public static string LocalDefCheckCIDECT => ResourceManager.GetString(nameof(LocalDefCheckCIDECT), Culture);

		public static string LocalDefLimitCIDECT => ResourceManager.GetString(nameof(LocalDefLimitCIDECT), Culture);

		public static string MappingError_BeamCount => ResourceManager.GetString(nameof(MappingError_BeamCount), Culture);

		public static string MappingError_LCS => ResourceManager.GetString(nameof(MappingError_LCS), Culture);

		public static string MappingError_Typology => ResourceManager.GetString(nameof(MappingError_Typology), Culture);

		public static string MaterialCaption => ResourceManager.GetString(nameof(MaterialCaption), Culture);

		public static string MaterialDegradation => ResourceManager.GetString(nameof(MaterialDegradation), Culture);

		public static string MaterialOfWeld0IsNotCorrect => ResourceManager.GetString(nameof(MaterialOfWeld0IsNotCorrect), Culture);

		public static string MaxForceElement => ResourceManager.GetString(nameof(MaxForceElement), Culture);

		public static string Member => ResourceManager.GetString(nameof(Member), Culture);

		public static string MissingWeldInPrequalificationConnection => ResourceManager.GetString(nameof(MissingWeldInPrequalificationConnection), Culture);

		public static string MxMaxMinus => ResourceManager.GetString(nameof(MxMaxMinus), Culture);

		public static string MxMaxPlus => ResourceManager.GetString(nameof(MxMaxPlus), Culture);

		public static string MyMaxMinus => ResourceManager.GetString(nameof(MyMaxMinus), Culture);

		public static string MyMaxPlus => ResourceManager.GetString(nameof(MyMaxPlus), Culture);

		public static string MyMzMax => ResourceManager.GetString(nameof(MyMzMax), Culture);

		public static string MzMaxMinus => ResourceManager.GetString(nameof(MzMaxMinus), Culture);

		public static string MzMaxPlus => ResourceManager.GetString(nameof(MzMaxPlus), Culture);

		public static string NMaxMinus => ResourceManager.GetString(nameof(NMaxMinus), Culture);

		public static string NMaxPlus => ResourceManager.GetString(nameof(NMaxPlus), Culture);

		public static string NVyVzMxMyMzMax => ResourceManager.GetString(nameof(NVyVzMxMyMzMax), Culture);

		public static string NegativeOuterFibreStressResultant_N_My_Mz => ResourceManager.GetString(nameof(NegativeOuterFibreStressResultant_N_My_Mz), Culture);

		public static string NegativeValue => ResourceManager.GetString(nameof(NegativeValue), Culture);

		public static string NminusNMyMz => ResourceManager.GetString(nameof(NminusNMyMz), Culture);

		public static string No => ResourceManager.GetString(nameof(No), Culture);

		public static string NplusNyMyMz => ResourceManager.GetString(nameof(NplusNyMyMz), Culture);

		public static string NumberOfCleatPlate0BoltsInHorizontalRowShallBe2Or4 => ResourceManager.GetString(nameof(NumberOfCleatPlate0BoltsInHorizontalRowShallBe2Or4), Culture);

		public static string Parameter0ShallBe1 => ResourceManager.GetString(nameof(Parameter0ShallBe1), Culture);

		public static string Parameter0ShallBe1And2 => ResourceManager.GetString(nameof(Parameter0ShallBe1And2), Culture);

		public static string Parameter0ShallBeBiggerThan1 => ResourceManager.GetString(nameof(Parameter0ShallBeBiggerThan1), Culture);

		public static string Parameter0ShallBeSmallerThan1 => ResourceManager.GetString(nameof(Parameter0ShallBeSmallerThan1), Culture);

		public static string PlasticRecommended => ResourceManager.GetString(nameof(PlasticRecommended), Culture);

		public static string Plate0OfCleatShapeTShallBeConnectedToBeamByOneBoltGridForDetailingCheck => ResourceManager.GetString(nameof(Plate0OfCleatShapeTShallBeConnectedToBeamByOneBoltGridForDetailingCheck), Culture);

		public static string PlateCaption => ResourceManager.GetString(nameof(PlateCaption), Culture);

		public static string PlateEditor => ResourceManager.GetString(nameof(PlateEditor), Culture);

		public static string PlateMaterialSpecification => ResourceManager.GetString(nameof(PlateMaterialSpecification), Culture);

		public static string Plates => ResourceManager.GetString(nameof(Plates), Culture);

		public static string PositiveOuterFibreStressResultant_N_My_Mz => ResourceManager.GetString(nameof(PositiveOuterFibreStressResultant_N_My_Mz), Culture);

		public static string ProtectedZone => ResourceManager.GetString(nameof(ProtectedZone), Culture);

		public static string ProtectedZoneBolts => ResourceManager.GetString(nameof(ProtectedZoneBolts), Culture);

		public static string ProtectedZoneOpenings => ResourceManager.GetString(nameof(ProtectedZoneOpenings), Culture);

		public static string ProtectedZoneOutline => ResourceManager.GetString(nameof(ProtectedZoneOutline), Culture);

		public static string ProtectedZoneWelds => ResourceManager.GetString(nameof(ProtectedZoneWelds), Culture);

		public static string ShapeCaption => ResourceManager.GetString(nameof(ShapeCaption), Culture);

		public static string Shear => ResourceManager.GetString(nameof(Shear), Culture);

		public static string ShearVyVzMx => ResourceManager.GetString(nameof(ShearVyVzMx), Culture);

		public static string SpecificHeat => ResourceManager.GetString(nameof(SpecificHeat), Culture);

		public static string SteelPlates => ResourceManager.GetString(nameof(SteelPlates), Culture);

		public static string StiffenerAtColumnWidth0ShallBe1 => ResourceManager.GetString(nameof(StiffenerAtColumnWidth0ShallBe1), Culture);

		public static string Tension => ResourceManager.GetString(nameof(Tension), Culture);

		public static string TheEndPlateForDissipaticeBeam0ShallBeConnectedToTheFlangeOfTheColumn => ResourceManager.GetString(nameof(TheEndPlateForDissipaticeBeam0ShallBeConnectedToTheFlangeOfTheColumn), Culture);

		public static string ThermalConductivity => ResourceManager.GetString(nameof(ThermalConductivity), Culture);

		public static string Thickness => ResourceManager.GetString(nameof(Thickness), Culture);

		public static string ThicknessCaption => ResourceManager.GetString(nameof(ThicknessCaption), Culture);

		public static string ThicknessOf0ShallBe1And2 => ResourceManager.GetString(nameof(ThicknessOf0ShallBe1And2), Culture);

		public static string TimberLoadOnlyShear => ResourceManager.GetString(nameof(TimberLoadOnlyShear), Culture);

		public static string TonguePlateWeldCaption => ResourceManager.GetString(nameof(TonguePlateWeldCaption), Culture);

		public static string TongueToPlateWeldTT => ResourceManager.GetString(nameof(TongueToPlateWeldTT), Culture);

		public static string TongueWeldTT => ResourceManager.GetString(nameof(TongueWeldTT), Culture);

		public static string Tongue_AlignmentTT => ResourceManager.GetString(nameof(Tongue_AlignmentTT), Culture);

		public static string Tongue_ConnectedMemberTT => ResourceManager.GetString(nameof(Tongue_ConnectedMemberTT), Culture);

		public static string Tongue_ConnectedToTT => ResourceManager.GetString(nameof(Tongue_ConnectedToTT), Culture);

		public static string Tongue_Excentricity => ResourceManager.GetString(nameof(Tongue_Excentricity), Culture);

		public static string Tongue_ExcentricityTT => ResourceManager.GetString(nameof(Tongue_ExcentricityTT), Culture);

		public static string Tongue_InclinationTT => ResourceManager.GetString(nameof(Tongue_InclinationTT), Culture);

		public static string Tongue_InsideWeldLengthTT => ResourceManager.GetString(nameof(Tongue_InsideWeldLengthTT), Culture);

		public static string Tongue_Length => ResourceManager.GetString(nameof(Tongue_Length), Culture);

		public static string Tongue_LengthTT => ResourceManager.GetString(nameof(Tongue_LengthTT), Culture);

		public static string Tongue_LidOffsets => ResourceManager.GetString(nameof(Tongue_LidOffsets), Culture);

		public static string Tongue_LidOffsetsTT => ResourceManager.GetString(nameof(Tongue_LidOffsetsTT), Culture);

		public static string Tongue_LidShape => ResourceManager.GetString(nameof(Tongue_LidShape), Culture);

		public static string Tongue_LidShapeTT => ResourceManager.GetString(nameof(Tongue_LidShapeTT), Culture);

		public static string Tongue_LidThickness => ResourceManager.GetString(nameof(Tongue_LidThickness), Culture);

		public static string Tongue_LidThicknessTT => ResourceManager.GetString(nameof(Tongue_LidThicknessTT), Culture);

		public static string Tongue_NewGussetPlate => ResourceManager.GetString(nameof(Tongue_NewGussetPlate), Culture);

		public static string Tongue_Overlap => ResourceManager.GetString(nameof(Tongue_Overlap), Culture);

		public static string Tongue_OverlapTT => ResourceManager.GetString(nameof(Tongue_OverlapTT), Culture);

		public static string Tongue_PlateConnectionTypeTT => ResourceManager.GetString(nameof(Tongue_PlateConnectionTypeTT), Culture);

		public static string Tongue_TypeTT => ResourceManager.GetString(nameof(Tongue_TypeTT), Culture);

		public static string Tongue_WeldTongue_Plate => ResourceManager.GetString(nameof(Tongue_WeldTongue_Plate), Culture);

		public static string Tongue_Width => ResourceManager.GetString(nameof(Tongue_Width), Culture);

		public static string Tongue_WidthTT => ResourceManager.GetString(nameof(Tongue_WidthTT), Culture);

		public static string TypeCaption => ResourceManager.GetString(nameof(TypeCaption), Culture);

		public static string Unfulfilled => ResourceManager.GetString(nameof(Unfulfilled), Culture);

		public static string UnitMass => ResourceManager.GetString(nameof(UnitMass), Culture);

		public static string VyMaxMinus => ResourceManager.GetString(nameof(VyMaxMinus), Culture);

		public static string VyMaxPlus => ResourceManager.GetString(nameof(VyMaxPlus), Culture);

		public static string VyVzMax => ResourceManager.GetString(nameof(VyVzMax), Culture);

		public static string VzMaxMinus => ResourceManager.GetString(nameof(VzMaxMinus), Culture);

		public static string VzMaxPlus => ResourceManager.GetString(nameof(VzMaxPlus), Culture);

		public static string WebSlenderness => ResourceManager.GetString(nameof(WebSlenderness), Culture);

		public static string Weight => ResourceManager.GetString(nameof(Weight), Culture);

		public static string WeightOf0ShallBe1 => ResourceManager.GetString(nameof(WeightOf0ShallBe1), Culture);

		public static string Weld0ShallBeCJP => ResourceManager.GetString(nameof(Weld0ShallBeCJP), Culture);

		public static string Weld0ShallBeCJPOrDoubleFillet => ResourceManager.GetString(nameof(Weld0ShallBeCJPOrDoubleFillet), Culture);

		public static string WeldAccessHole => ResourceManager.GetString(nameof(WeldAccessHole), Culture);

		public static string WeldBeginOffset => ResourceManager.GetString(nameof(WeldBeginOffset), Culture);

		public static string WeldBeginOffsetTT => ResourceManager.GetString(nameof(WeldBeginOffsetTT), Culture);

		public static string WeldCaption => ResourceManager.GetString(nameof(WeldCaption), Culture);

		public static string WeldCheckMethodSimplified => ResourceManager.GetString(nameof(WeldCheckMethodSimplified), Culture);

		public static string WeldEndOffset => ResourceManager.GetString(nameof(WeldEndOffset), Culture);

		public static string WeldEndOffsetTT => ResourceManager.GetString(nameof(WeldEndOffsetTT), Culture);

		public static string WeldGeomType => ResourceManager.GetString(nameof(WeldGeomType), Culture);

		public static string WeldIntermittentGap => ResourceManager.GetString(nameof(WeldIntermittentGap), Culture);

		public static string WeldIntermittentGapTT => ResourceManager.GetString(nameof(WeldIntermittentGapTT), Culture);

		public static string WeldIntermittentLength => ResourceManager.GetString(nameof(WeldIntermittentLength), Culture);

		public static string WeldIntermittentLengthTT => ResourceManager.GetString(nameof(WeldIntermittentLengthTT), Culture);

		public static string WeldLegSize => ResourceManager.GetString(nameof(WeldLegSize), Culture);

		public static string WeldMaterialCaption => ResourceManager.GetString(nameof(WeldMaterialCaption), Culture);

		public static string WeldMemberSizeCaption => ResourceManager.GetString(nameof(WeldMemberSizeCaption), Culture);

		public static string WeldMemberTypeCaption => ResourceManager.GetString(nameof(WeldMemberTypeCaption), Culture);

		public static string WeldOffset => ResourceManager.GetString(nameof(WeldOffset), Culture);

		public static string WeldPlateSizeCaption => ResourceManager.GetString(nameof(WeldPlateSizeCaption), Culture);

		public static string WeldPlateSizeCaptionTT => ResourceManager.GetString(nameof(WeldPlateSizeCaptionTT), Culture);

		public static string WeldSizeCaption => ResourceManager.GetString(nameof(WeldSizeCaption), Culture);

		public static string WeldSizeTT => ResourceManager.GetString(nameof(WeldSizeTT), Culture);

		public static string WeldTT => ResourceManager.GetString(nameof(WeldTT), Culture);

		public static string WeldType => ResourceManager.GetString(nameof(WeldType), Culture);

		public static string WeldTypeCaption => ResourceManager.GetString(nameof(WeldTypeCaption), Culture);

		public static string WeldTypeTT => ResourceManager.GetString(nameof(WeldTypeTT), Culture);

		public static string Welds => ResourceManager.GetString(nameof(Welds), Culture);

		public static string WeldsGroup => ResourceManager.GetString(nameof(WeldsGroup), Culture);

		public static string WidthCaption => ResourceManager.GetString(nameof(WidthCaption), Culture);

		public static string WidthOf0ShallBe1 => ResourceManager.GetString(nameof(WidthOf0ShallBe1), Culture);

		public static string WidthOf0ShallBe1And2 => ResourceManager.GetString(nameof(WidthOf0ShallBe1And2), Culture);

		public static string Yes => ResourceManager.GetString(nameof(Yes), Culture);

		public static string _0BoltGridBoltsCountShallEqualTo1EightBoltsAroundTopFlangeAndEightBoltsAroundBottomFlange => ResourceManager.GetString(nameof(_0BoltGridBoltsCountShallEqualTo1EightBoltsAroundTopFlangeAndEightBoltsAroundBottomFlange), Culture);

		public static string _0BoltGridBoltsCountShallEqualTo1FourBoltsAroundTopFlangeAndFourBoltsAroundBottomFlange => ResourceManager.GetString(nameof(_0BoltGridBoltsCountShallEqualTo1FourBoltsAroundTopFlangeAndFourBoltsAroundBottomFlange), Culture);

		public static string _0DepthAtCenter1ShallBe2And3 => ResourceManager.GetString(nameof(_0DepthAtCenter1ShallBe2And3), Culture);

		public static string _0Distance1FromColumnShallBe2And3 => ResourceManager.GetString(nameof(_0Distance1FromColumnShallBe2And3), Culture);

		public static string _0FlangeSlendernessShallBe1 => ResourceManager.GetString(nameof(_0FlangeSlendernessShallBe1), Culture);

		public static string _0HasAnIncorrectOffsetOnlyOneOffsetShallBeNonZero => ResourceManager.GetString(nameof(_0HasAnIncorrectOffsetOnlyOneOffsetShallBeNonZero), Culture);

		public static string _0Length1ShallBe2And3 => ResourceManager.GetString(nameof(_0Length1ShallBe2And3), Culture);

		public static string _0OffsetWithValue1DeterminingParameterEShallBe2And3 => ResourceManager.GetString(nameof(_0OffsetWithValue1DeterminingParameterEShallBe2And3), Culture);

		public static string _0ParameterWithValue1ShallBe2 => ResourceManager.GetString(nameof(_0ParameterWithValue1ShallBe2), Culture);

		public static string _0ParameterWithValue1ShallBe2And3 => ResourceManager.GetString(nameof(_0ParameterWithValue1ShallBe2And3), Culture);

		public static string _0ThicknessShallBe1 => ResourceManager.GetString(nameof(_0ThicknessShallBe1), Culture);

		public static string _0WebSlendernessShallBe1 => ResourceManager.GetString(nameof(_0WebSlendernessShallBe1), Culture);

		public static string _0WeldsToTheBeamWebShallBeOneAfterOther => ResourceManager.GetString(nameof(_0WeldsToTheBeamWebShallBeOneAfterOther), Culture);

		public static string _0WeldsToTheBeamWebShallBeOneSidedContinuousFilletWelds => ResourceManager.GetString(nameof(_0WeldsToTheBeamWebShallBeOneSidedContinuousFilletWelds), Culture);

		public static string andMore => ResourceManager.GetString(nameof(andMore), Culture);

		public static string causes => ResourceManager.GetString(nameof(causes), Culture);

		public static string forMember => ResourceManager.GetString(nameof(forMember), Culture);

		public static string BothWeldAccessHolesIn0ShallBeIdentical => ResourceManager.GetString(nameof(BothWeldAccessHolesIn0ShallBeIdentical), Culture);

		public static string CrossSectionOfBeam0IsNotAllowed => ResourceManager.GetString(nameof(CrossSectionOfBeam0IsNotAllowed), Culture);

		public static string CrossSectionOfColumn0IsNotAllowed => ResourceManager.GetString(nameof(CrossSectionOfColumn0IsNotAllowed), Culture);

		public static string DogBoneArcOperation0OnFlangeShallBeSymmetrical => ResourceManager.GetString(nameof(DogBoneArcOperation0OnFlangeShallBeSymmetrical), Culture);

		public static string ErrorDuringCheckingOfPrequalifiedConnection => ResourceManager.GetString(nameof(ErrorDuringCheckingOfPrequalifiedConnection), Culture);

		public static string FailedToDetermineColumn => ResourceManager.GetString(nameof(FailedToDetermineColumn), Culture);

		public static string FailedToDetermineEndPlateFor0 => ResourceManager.GetString(nameof(FailedToDetermineEndPlateFor0), Culture);

		public static string FailedToDetermineFinPlateFor0 => ResourceManager.GetString(nameof(FailedToDetermineFinPlateFor0), Culture);

		public static string FailedToDetermineStiffenerLandingsFor0 => ResourceManager.GetString(nameof(FailedToDetermineStiffenerLandingsFor0), Culture);

		public static string FailedToDetermineStiffenerWeldedToFlange0 => ResourceManager.GetString(nameof(FailedToDetermineStiffenerWeldedToFlange0), Culture);

		public static string FailedToDetermineWeldAccessHolesFor0TwoNotchesShallBeUsed => ResourceManager.GetString(nameof(FailedToDetermineWeldAccessHolesFor0TwoNotchesShallBeUsed), Culture);

		public static string IncorrectNumberOfDogBoneArcsOn0 => ResourceManager.GetString(nameof(IncorrectNumberOfDogBoneArcsOn0), Culture);

		public static string MoreStiffenersBetween0And1HasBeenDetected => ResourceManager.GetString(nameof(MoreStiffenersBetween0And1HasBeenDetected), Culture);

		public static string StiffenerWeldedTo0IsNotWeldedTo1 => ResourceManager.GetString(nameof(StiffenerWeldedTo0IsNotWeldedTo1), Culture);

		public static string ThereIsNoDissipativeBeam => ResourceManager.GetString(nameof(ThereIsNoDissipativeBeam), Culture);

		public static string _0ParametersAreIncorrectShallBeEqual => ResourceManager.GetString(nameof(_0ParametersAreIncorrectShallBeEqual), Culture);

		public static string _0ParametersAreIncorrectShallBeEqualAndPerpendicularToTheColumnFlange => ResourceManager.GetString(nameof(_0ParametersAreIncorrectShallBeEqualAndPerpendicularToTheColumnFlange), Culture);

		public static string _0ShallBePerpendicularToColumnAxis1 => ResourceManager.GetString(nameof(_0ShallBePerpendicularToColumnAxis1), Culture);

		public static string _0ShallBeSymmetricalWithRespectToBeamWeb => ResourceManager.GetString(nameof(_0ShallBeSymmetricalWithRespectToBeamWeb), Culture);

		public static string _0ShallBeWeldedToColumnFlange => ResourceManager.GetString(nameof(_0ShallBeWeldedToColumnFlange), Culture);

		public static string _0ShallBeWeldedToEndPlate => ResourceManager.GetString(nameof(_0ShallBeWeldedToEndPlate), Culture);

		public static string _0ShallBeWeldedToEndPlateAndToBeamFlange => ResourceManager.GetString(nameof(_0ShallBeWeldedToEndPlateAndToBeamFlange), Culture);

		public static string _0ShallBeWeldedToFinPlate => ResourceManager.GetString(nameof(_0ShallBeWeldedToFinPlate), Culture);

		public static string _0ShallBeWeldedWith3WeldsToBeamWeb => ResourceManager.GetString(nameof(_0ShallBeWeldedWith3WeldsToBeamWeb), Culture);

		public static string _0ShapeIsIncorrectShallBeMadeOfOnly6StraightLines => ResourceManager.GetString(nameof(_0ShapeIsIncorrectShallBeMadeOfOnly6StraightLines), Culture);

		public static string _0WeldsToBeamWebAreAtUnexpectedEdges => ResourceManager.GetString(nameof(_0WeldsToBeamWebAreAtUnexpectedEdges), Culture);
	}
}
