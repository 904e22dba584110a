using System.Collections.Generic;
using System.Runtime.Serialization;
using CI.Connections.Data.Detailing;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Data;
using PrideZa.SteelCommon.PresentationLogic.CodeReferences.RuleDescriptions.EN;
using SyneLin.Connections.Data;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Result of the check of one bolt or anchor in one load case: the forces on it, its resistances and the values the report's formulas show.
	/// </summary>
	[DataContract]
	public class BoltCheckResData : BaseCheckResData, IAnchorCheckResData, IAnchorFormulasContext, IBoltFormulasContext
	{
		[DataMember]
		public AnchorType AnchorType { get; set; }

		[DataMember]
		public BasePlateContactType BasePlateContactType { get; set; }

		[DataMember]
		public ShearForceTransferMethods ShearForceTransfer { get; set; }

		[DataMember]
		public bool AreBasePlatesAnchorsOfSameType { get; set; }

		[DataMember]
		public bool IsAnchorInteractingInTensionWithAnchorsOfAnotherBasePlate { get; set; }

		[DataMember]
		public bool IsAnchorInteractingInShearWithAnchorsOfAnotherBasePlate { get; set; }

		[DataMember]
		public bool AreMoreWinklersOnOneConcreteBlockAndMoreSurfaces { get; set; }

		[DataMember]
		public ConeBreakoutCheckType ConeBreakoutCheckType { get; set; }

		[DataMember]
		public double IntegralNormalForce { get; set; }

		[DataMember]
		public double IntegralShearForce { get; set; }

		/// <summary>
		/// Outcome of the tension and shear interaction check of a bolt (a skipped check is NotNeeded or Info).
		/// </summary>
		[DataMember]
		public CheckOutcome InteractionCheckOutcome { get; set; }

		/// <summary>
		/// Values of the development length check of a reinforcement bar used as an anchor; null for other anchors.
		/// </summary>
		[DataMember]
		public ReinforcementAnchorCheckResData ReinforcementAnchorCheckResData { get; set; }

		/// <summary>
		/// Custom resistances of a general (user specified) anchor; null for other anchors.
		/// </summary>
		[DataMember]
		public GeneralAnchorCheckResData GeneralAnchorCheckResData { get; set; }

		/// <summary>
		/// Detailing checks of the bolt, of the anchor and (SNIP) of the bearing; null where not made.
		/// </summary>
		public IDetailingChecksBolt DetailingChecksBolt { get; set; }

		public IDetailingChecksAnchor DetailingChecksAnchor { get; set; }

		public IDetailingChecks BearingDetailingErrorsSNIP { get; set; }

		[DataMember]
		public double Abrg { get; set; }

		[DataMember]
		public double Acn { get; set; }

		[DataMember]
		public double Acn0 { get; set; }

		[DataMember]
		public double Acnb { get; set; }

		[DataMember]
		public double Acnb0 { get; set; }

		[DataMember]
		public double Acv { get; set; }

		[DataMember]
		public double Acv0 { get; set; }

		[DataMember]
		public double Ah { get; set; }

		[DataMember]
		public double AlphaM { get; set; }

		[DataMember]
		public double AlphaV { get; set; }

		[DataMember]
		public double Alpha_b_EN { get; set; }

		[DataMember]
		public double Alpha_b_Shear_EN { get; set; }

		[DataMember]
		public double Alpha_v_EN { get; set; }

		[DataMember]
		public ConModeler.ConnectionPlugIn.Anchorage.AnchorTensileCalculationAUS AnchorTensileCalculationAUS { get; set; }

		[DataMember]
		public double Anc { get; set; }

		[DataMember]
		public double Anc0 { get; set; }

		[DataMember]
		public double AnchorAreaRedByThread { get; set; }

		[DataMember]
		public double AnchorDiamRedByThread { get; set; }

		[DataMember]
		public double AnchorShearResistance_EnF2vbRd { get; set; }

		[DataMember]
		public double AnchorWasherPlateSize { get; set; }

		[DataMember]
		public double AnchorageLengthDesign { get; set; }

		[DataMember]
		public double AnchorageLengthMinimum { get; set; }

		[DataMember]
		public double AnchorageLengthRequired { get; set; }

		[DataMember]
		public double Av { get; set; }

		[DataMember]
		public double Avc { get; set; }

		[DataMember]
		public double Avc0 { get; set; }

		[DataMember]
		public double Aw { get; set; }

		[DataMember]
		public double AxialTensileStrength5Quantile { get; set; }

		[DataMember]
		public double BasePlateTh { get; set; }

		[DataMember]
		public double BearingCoeff { get; set; }

		[DataMember]
		public double BearingCriticalDist { get; set; }

		[DataMember]
		public double BearingForce { get; set; }

		[DataMember]
		public double BearingForce_Bolt { get; set; }

		[DataMember]
		public double BearingPlateFu { get; set; }

		[DataMember]
		public double BearingPlateFy { get; set; }

		[DataMember]
		public double BearingPlateThickness { get; set; }

		[DataMember]
		public double BearingResistance_Bolt { get; set; }

		[DataMember]
		public double BearingResistance_ConParts { get; set; }

		[DataMember]
		public bool BendingResistanceLimitReached { get; set; }

		[DataMember]
		public double BetaLg_IS { get; set; }

		[DataMember]
		public double BetaPacking { get; set; }

		[DataMember]
		public double Beta_p_EN { get; set; }

		[DataMember]
		public string BoltAssemblyName { get; set; }

		[DataMember]
		public double BoltBearingForce { get; set; }

		[DataMember]
		public double BoltBearingResistance { get; set; }

		[DataMember]
		public double BoltElongation { get; set; }

		[DataMember]
		public double BoltHeadOrNutDimension { get; set; }

		[DataMember]
		public double BoltHoleBearResRedFactor { get; set; }

		[DataMember]
		public double BoltMinEdgeDist { get; set; }

		[DataMember]
		public double BoltMinInterDist { get; set; }

		[DataMember]
		public double BoltMomentForce { get; set; }

		[DataMember]
		public double BoltPreloadedForce { get; set; }

		[DataMember]
		public double BoltPreloadingForce { get; set; }

		[DataMember]
		public double BoltPunchingResistance { get; set; }

		[DataMember]
		public double BoltShearForce { get; set; }

		[DataMember]
		public double BoltShearResistance { get; set; }

		[DataMember]
		public double BoltShearResistanceAnchor { get; set; }

		[DataMember]
		public double BoltShearResistanceAnchorLeverArm { get; set; }

		/// <summary>Shear resistance of a stand-off anchor (anchor with a grout gap under the base plate).</summary>
		[DataMember]
		public double BoltShearResistanceStandOffAnchor { get; set; }

		[DataMember]
		public double BoltShearResistance_EnF1vbRd { get; set; }

		[DataMember]
		public double BoltSlipRes_Phi { get; set; }

		[DataMember]
		public double BoltTensionForce { get; set; }

		[DataMember]
		public double BoltTensionResistance { get; set; }

		/// <summary>Tension resistance of a stand-off anchor.</summary>
		[DataMember]
		public double BoltTensionResistanceStandOffAnchor { get; set; }

		[DataMember]
		public double BoreHoleDiameter { get; set; }

		[DataMember]
		public double C1 { get; set; }

		[DataMember]
		public double C1blowOut { get; set; }

		[DataMember]
		public double C2 { get; set; }

		[DataMember]
		public double C2blowOut { get; set; }

		[DataMember]
		public double CaMax { get; set; }

		[DataMember]
		public double CaMin { get; set; }

		[DataMember]
		public double CaNorm { get; set; }

		[DataMember]
		public double CaPerp { get; set; }

		[DataMember]
		public double CaPerpMax { get; set; }

		[DataMember]
		public double CaReduction { get; set; }

		[DataMember]
		public double ClearDistanceBetweenAnchors { get; set; }

		[DataMember]
		public double ClearDistanceToConcreteBlockEdge { get; set; }

		[DataMember]
		public double CoeffAlpha { get; set; }

		[DataMember]
		public double CoeffBeta { get; set; }

		[DataMember]
		public double CoeffK0SNIP { get; set; }

		[DataMember]
		public double CoeffK1ConeBreakOut { get; set; }

		[DataMember]
		public double CoeffK1PullOut { get; set; }

		[DataMember]
		public double CoeffK2CountersunkAnchors { get; set; }

		[DataMember]
		public double CoeffK2PullOut { get; set; }

		[DataMember]
		public double CoeffK2StandOff_EN { get; set; }

		[DataMember]
		public double CoeffK3EdgeFailure_SNIP { get; set; }

		[DataMember]
		public double CoeffK5 { get; set; }

		[DataMember]
		public double CoeffK6 { get; set; }

		[DataMember]
		public double CoeffK7 { get; set; }

		[DataMember]
		public double CoeffK8 { get; set; }

		[DataMember]
		public double CoeffK9 { get; set; }

		[DataMember]
		public double CoeffKc { get; set; }

		[DataMember]
		public double CoeffKcp { get; set; }

		[DataMember]
		public double CoeffKf { get; set; }

		[DataMember]
		public double CoeffKh { get; set; }

		[DataMember]
		public double CoeffKsc { get; set; }

		[DataMember]
		public double CoeffN { get; set; }

		[DataMember]
		public double CoeffPryOutK_SNIP { get; set; }

		[DataMember]
		public double Coefficient_cd_EN { get; set; }

		[DataMember]
		public double Coefficient_eta1_EN { get; set; }

		[DataMember]
		public double Coefficient_eta2_EN { get; set; }

		[DataMember]
		public double[] CoefficientsAlphaForDesignAnchorageLength_EN { get; set; }

		[DataMember]
		public double[] CoefficientsAlphaForStabilityFactor_CHN { get; set; }

		[DataMember]
		public double CompressionResistance { get; set; }

		[DataMember]
		public bool ConcreteConeCheckInShearFailed { get; set; }

		[DataMember]
		public bool ConcreteConeCheckInTensionFailed { get; set; }

		[DataMember]
		public double ConcreteCubeStrength { get; set; }

		[DataMember]
		public double ConcreteEdgeFailureResistance { get; set; }

		[DataMember]
		public double ConcretePryOutfailureResistance { get; set; }

		[DataMember]
		public double ConcretePullOutResistance { get; set; }

		[DataMember]
		public double ConcreteShearBreakOutResistance { get; set; }

		[DataMember]
		public double ConeBreakoutResistance { get; set; }

		[DataMember]
		public double ConnectorCoreArea { get; set; }

		[DataMember]
		public double ConnectorDiameter { get; set; }

		[DataMember]
		public double ConnectorDiameterReducedByThread { get; set; }

		[DataMember]
		public double ConnectorE { get; set; }

		[DataMember]
		public double ConnectorEffDiameter { get; set; }

		[DataMember]
		public double ConnectorFu { get; set; }

		[DataMember]
		public double ConnectorFy { get; set; }

		[DataMember]
		public double ConnectorGripLength { get; set; }

		[DataMember]
		public double ConnectorGrossArea { get; set; }

		[DataMember]
		public double ConnectorShearArea { get; set; }

		[DataMember]
		public double ConnectorTensileArea { get; set; }

		[DataMember]
		public double ConstDu { get; set; }

		[DataMember]
		public bool CrackedConcrete { get; set; }

		[DataMember]
		public double CriticalPlateBearingStrength { get; set; }

		[DataMember]
		public double CriticalPlateBearingStrength_ConParts { get; set; }

		[DataMember]
		public double CriticalPlateTensileStrength { get; set; }

		[DataMember]
		public double CriticalPlateTensileStrengthTearOut { get; set; }

		[DataMember]
		public double CriticalPlateThickness { get; set; }

		[DataMember]
		public double CriticalPlateThicknessTearOut { get; set; }

		[DataMember]
		public double CriticalPlateThickness_Bolt { get; set; }

		[DataMember]
		public double CriticalPlateYieldStrength { get; set; }

		[DataMember]
		public double CriticalPlateYieldStrengthTearOut { get; set; }

		[DataMember]
		public double CriticalSegmentShearConeBreakoutForce { get; set; }

		[DataMember]
		public double DesignConcreteTensileStrength { get; set; }

		[DataMember]
		public double DesignPreloadStrength { get; set; }

		[DataMember]
		public double Distance_e1_EN { get; set; }

		[DataMember]
		public double Distance_e2_EN { get; set; }

		[DataMember]
		public double E { get; set; }

		[DataMember]
		public double EccNb { get; set; }

		[DataMember]
		public double EccNx { get; set; }

		[DataMember]
		public double EccNy { get; set; }

		[DataMember]
		public double EccV { get; set; }

		[DataMember]
		public double EdgeDistanceCcrn { get; set; }

		[DataMember]
		public double ElasticSectionModulus { get; set; }

		[DataMember]
		public double FactorAlphaA { get; set; }

		[DataMember]
		public double FactorAlphaC { get; set; }

		[DataMember]
		public double FactorEta { get; set; }

		[DataMember]
		public double FactorKsi { get; set; }

		[DataMember]
		public double Fc { get; set; }

		[DataMember]
		public double Fcr { get; set; }

		[DataMember]
		public bool FcrStandOffFstEq { get; set; }

		[DataMember]
		public double Fe { get; set; }

		[DataMember]
		public double FillerPlatesPackTh { get; set; }

		[DataMember]
		public double FillersFactorHf { get; set; }

		[DataMember]
		public bool FireDesign { get; set; }

		[DataMember]
		public double FireTemperature { get; set; }

		[DataMember]
		public double Fnt { get; set; }

		[DataMember]
		public double Fnv { get; set; }

		[DataMember]
		public double Frv { get; set; }

		[DataMember]
		public double FtAnc { get; set; }

		[DataMember]
		public double FtBlowOut { get; set; }

		[DataMember]
		public double Fu { get; set; }

		[DataMember]
		public double Fuf { get; set; }

		[DataMember]
		public double Futa { get; set; }

		[DataMember]
		public double Fy { get; set; }

		[DataMember]
		public double Fyf { get; set; }

		[DataMember]
		public double GammaB_BearingSNIP { get; set; }

		[DataMember]
		public double GammaB_ShearSNIP { get; set; }

		[DataMember]
		public double GammaBt_SNIP { get; set; }

		[DataMember]
		public double GammaC_EN { get; set; }

		[DataMember]
		public double GammaC_IS { get; set; }

		[DataMember]
		public double GammaInst_IS { get; set; }

		[DataMember]
		public double GammaM0_IS { get; set; }

		[DataMember]
		public double GammaMb_IS { get; set; }

		[DataMember]
		public double GammaMc_EN { get; set; }

		[DataMember]
		public double GammaMc_IS { get; set; }

		[DataMember]
		public double GammaMf_IS { get; set; }

		[DataMember]
		public double GammaMfi { get; set; }

		[DataMember]
		public double GammaMsShear_EN { get; set; }

		[DataMember]
		public double GammaMsShear_IS { get; set; }

		[DataMember]
		public double GammaMsTension_EN { get; set; }

		[DataMember]
		public double GammaMsTension_IS { get; set; }

		[DataMember]
		public double GammaNc_SNIP { get; set; }

		[DataMember]
		public double GammaNp_SNIP { get; set; }

		[DataMember]
		public double GammaRcN_CHN { get; set; }

		[DataMember]
		public double GammaRcV_CHN { get; set; }

		[DataMember]
		public double GammaRcp_CHN { get; set; }

		[DataMember]
		public double GammaRsN_CHN { get; set; }

		[DataMember]
		public double GammaRsV_CHN { get; set; }

		[DataMember]
		public double GammaVc_SNIP { get; set; }

		[DataMember]
		public double GammaVcpSNIP { get; set; }

		[DataMember]
		public double Gamma_M2_EN { get; set; }

		[DataMember]
		public double Gamma_M3_EN { get; set; }

		[DataMember]
		public double GroutTh { get; set; }

		[DataMember]
		public double Hc { get; set; }

		[DataMember]
		public double Heff { get; set; }

		[DataMember]
		public double HeffReduction { get; set; }

		[DataMember]
		public double Hemb { get; set; }

		[DataMember]
		public double HookLength { get; set; }

		[DataMember]
		public double InteractionTensionShear { get; set; }

		/// <summary>Utilisation of the anchor in tension and shear together.</summary>
		[DataMember]
		public double InteractionTensionShearAnchor { get; set; }

		[DataMember]
		public double InteractionTensionShearConcrete { get; set; }

		[DataMember]
		public double InteractionTensionShearSteel { get; set; }

		[DataMember]
		public double InteractionTensionShearSteelBasic { get; set; }

		[DataMember]
		public double Is { get; set; }

		[DataMember]
		public bool IsAnchorageLengthSufficient { get; set; }

		[DataMember]
		public bool IsAnyHoleSlotted { get; set; }

		[DataMember]
		public bool IsAnyThinPlateInConnectedPlates { get; set; }

		[DataMember]
		public bool IsBoltInBending { get; set; }

		[DataMember]
		public bool IsCa1ReducedInAvcCalculation { get; set; }

		[DataMember]
		public bool IsDetailingStatusOK { get; set; }

		[DataMember]
		public bool IsDetailingStatusForReportOK { get; set; }

		[DataMember]
		public bool IsFntTableValue { get; set; }

		[DataMember]
		public bool IsFnvTableValue { get; set; }

		[DataMember]
		public bool IsHeffReduced { get; set; }

		[DataMember]
		public bool IsHoleInDecisivePlateSlotted { get; set; }

		[DataMember]
		public bool IsHorizontalTying { get; set; }

		[DataMember]
		public bool IsPreloadedForceTableValue { get; set; }

		[DataMember]
		public double K1_EN { get; set; }

		[DataMember]
		public double K2_EN { get; set; }

		[DataMember]
		public double Ks_EN { get; set; }

		[DataMember]
		public double Kt_EN { get; set; }

		[DataMember]
		public double LambdaSlenderness { get; set; }

		[DataMember]
		public double LcStandOff { get; set; }

		[DataMember]
		public double LeverArm { get; set; }

		[DataMember]
		public double LeverArmA3 { get; set; }

		[DataMember]
		public double LeverArmE1 { get; set; }

		[DataMember]
		public double LeverArmShear { get; set; }

		[DataMember]
		public double Lf { get; set; }

		[DataMember]
		public double Lgap { get; set; }

		[DataMember]
		public List<int> ListOfAncAnchorIDs { get; set; }

		[DataMember]
		public List<int> ListOfAvcAnchorIDs { get; set; }

		[DataMember]
		public List<int> ListOfBlowOutAnchorIDs { get; set; }

		[DataMember]
		public double Mns0_SNIP { get; set; }

		[DataMember]
		public double MnsSNIP { get; set; }

		[DataMember]
		public double ModificationFactorForAnchorsInShear { get; set; }

		[DataMember]
		public double ModificationFactorForAnchorsInTension { get; set; }

		[DataMember]
		public double MomentResistance { get; set; }

		[DataMember]
		public double Mrks { get; set; }

		[DataMember]
		public double Mrks0 { get; set; }

		[DataMember]
		public double Nb { get; set; }

		[DataMember]
		public double NblowOut { get; set; }

		[DataMember]
		public double Nbr { get; set; }

		[DataMember]
		public double Nc { get; set; }

		[DataMember]
		public double Ncp { get; set; }

		[DataMember]
		public double Npr { get; set; }

		[DataMember]
		public double Nrkc { get; set; }

		[DataMember]
		public double Nrkc0 { get; set; }

		[DataMember]
		public double NrkcDefault { get; set; }

		[DataMember]
		public double Nrkcb { get; set; }

		[DataMember]
		public double Nrkcb0 { get; set; }

		[DataMember]
		public double Nrkp { get; set; }

		[DataMember]
		public double Nrks { get; set; }

		[DataMember]
		public double Ns { get; set; }

		[DataMember]
		public double Nsb { get; set; }

		[DataMember]
		public double Nsbr { get; set; }

		[DataMember]
		public double Nti { get; set; }

		[DataMember]
		public int NumberOfFrictionSurfaces { get; set; }

		[DataMember]
		public double Omega { get; set; }

		[DataMember]
		public double OmegaBearing { get; set; }

		[DataMember]
		public double OmegaSlipRes { get; set; }

		[DataMember]
		public double OmegaTensileShear { get; set; }

		[DataMember]
		public double OmegaTensileShearCombined { get; set; }

		[DataMember]
		public double Pbb_HK { get; set; }

		[DataMember]
		public double Phi { get; set; }

		[DataMember]
		public double PhiBearing { get; set; }

		[DataMember]
		public double PhiBoltTensionShear { get; set; }

		[DataMember]
		public double PhiC { get; set; }

		[DataMember]
		public double PhiLRFD { get; set; }

		[DataMember]
		public double PhiMc { get; set; }

		[DataMember]
		public double PhiMsShear { get; set; }

		[DataMember]
		public double PhiMsTension { get; set; }

		[DataMember]
		public double PhiS { get; set; }

		[DataMember]
		public double PhiShear { get; set; }

		[DataMember]
		public double PhiTensileShearCombined { get; set; }

		[DataMember]
		public double PhiU { get; set; }

		[DataMember]
		public double PlasticSectionModulus { get; set; }

		[DataMember]
		public double PlateFuForPunching { get; set; }

		[DataMember]
		public double PlateThicknessForPunching { get; set; }

		[DataMember]
		public double PreBoltHoleFactor { get; set; }

		[DataMember]
		public double PreloadingForceProofStress { get; set; }

		[DataMember]
		public double Ps_HK { get; set; }

		[DataMember]
		public double PsiAlphaV { get; set; }

		[DataMember]
		public double PsiCmn { get; set; }

		[DataMember]
		public double PsiCn { get; set; }

		[DataMember]
		public double PsiCp { get; set; }

		[DataMember]
		public double PsiCv { get; set; }

		[DataMember]
		public double PsiEcNx { get; set; }

		[DataMember]
		public double PsiEcNy { get; set; }

		[DataMember]
		public double PsiEcn { get; set; }

		[DataMember]
		public double PsiEcnb { get; set; }

		[DataMember]
		public double PsiEcv { get; set; }

		[DataMember]
		public double PsiEdn { get; set; }

		[DataMember]
		public double PsiEdv { get; set; }

		[DataMember]
		public double PsiGnb { get; set; }

		[DataMember]
		public double PsiHv { get; set; }

		[DataMember]
		public double PsiMN { get; set; }

		[DataMember]
		public double PsiRen { get; set; }

		[DataMember]
		public double PsiRev { get; set; }

		[DataMember]
		public double PsiSn { get; set; }

		[DataMember]
		public double PsiSnb { get; set; }

		[DataMember]
		public double PsiSv { get; set; }

		[DataMember]
		public double Pt_HK { get; set; }

		[DataMember]
		public double Qbh { get; set; }

		[DataMember]
		public double Rba_SNIP { get; set; }

		[DataMember]
		public double Rbp_SNIP { get; set; }

		[DataMember]
		public double Rbs_SNIP { get; set; }

		[DataMember]
		public double Rbt_SNIP { get; set; }

		[DataMember]
		public double ReinforcementK { get; set; }

		[DataMember]
		public double ResFactorCrtStrength { get; set; }

		[DataMember]
		public double ResFactorSteelShear { get; set; }

		[DataMember]
		public double ResFactorSteelTension { get; set; }

		[DataMember]
		public double ResidualTensileResistance { get; set; }

		[DataMember]
		public double ResultantCompressionForce { get; set; }

		[DataMember]
		public double S { get; set; }

		[DataMember]
		public double S_AncMax { get; set; }

		[DataMember]
		public double S_AncMin { get; set; }

		[DataMember]
		public double SblowOut { get; set; }

		[DataMember]
		public double ShearAreaTearOut { get; set; }

		[DataMember]
		public double ShearBearingLength { get; set; }

		[DataMember]
		public double ShearBreakOutForce { get; set; }

		[DataMember]
		public bool ShearPlaneThread { get; set; }

		[DataMember]
		public double ShearReductionFactor { get; set; }

		[DataMember]
		public double SideFaceReduction { get; set; }

		[DataMember]
		public double SlipCoeff { get; set; }

		[DataMember]
		public double SlipCoeffKs { get; set; }

		[DataMember]
		public double SlipFactorCs { get; set; }

		[DataMember]
		public double SlipGammaB_SNIP { get; set; }

		[DataMember]
		public double SlipGammaBtens_SNIP { get; set; }

		[DataMember]
		public double SlipGammaH_SNIP { get; set; }

		[DataMember]
		public double SlipResistanceCoeff { get; set; }

		[DataMember]
		public double SpacingScrn { get; set; }

		[DataMember]
		public double SpacingShearBreakout { get; set; }

		[DataMember]
		public double Spacing_p1_EN { get; set; }

		[DataMember]
		public double Spacing_p2_EN { get; set; }

		[DataMember]
		public double SshearBreakout { get; set; }

		[DataMember]
		public double StandOffAlpha { get; set; }

		[DataMember]
		public double StandOffBucklingStress { get; set; }

		[DataMember]
		public double StandOffChi { get; set; }

		[DataMember]
		public double StandOffCompressiveStress { get; set; }

		[DataMember]
		public double StandOffGap { get; set; }

		[DataMember]
		public double StandOffLambda { get; set; }

		[DataMember]
		public double StandOffNcr { get; set; }

		[DataMember]
		public double StandOffPhi { get; set; }

		[DataMember]
		public double Tb { get; set; }

		[DataMember]
		public double TearOutCoeff { get; set; }

		[DataMember]
		public double TearOutDistance { get; set; }

		[DataMember]
		public double TearOutForce { get; set; }

		[DataMember]
		public double TearOutResistance { get; set; }

		[DataMember]
		public double TensileStressInInteraction { get; set; }

		/// <summary>
		/// EN: the thin plate criteria of the plates the bolt bears on (not serialized: the criteria
		/// are of several kinds).
		/// </summary>
		public IList<ThinPlateValidity> ThinPlatesValidityEN { get; set; } = new List<ThinPlateValidity>();

		[DataMember]
		public double ThreadReductionFactor { get; set; }

		[DataMember]
		public double Tnb_IS { get; set; }

		[DataMember]
		public double Tnf_IS { get; set; }

		[DataMember]
		public double UltimateBondStress { get; set; }

		[DataMember]
		public double UnityCheckBearing { get; set; }

		[DataMember]
		public double UnityCheckBearing_Bolt { get; set; }

		[DataMember]
		public double UnityCheckBearing_ConParts { get; set; }

		[DataMember]
		public double UnityCheckBending { get; set; }

		[DataMember]
		public double UnityCheckCompression { get; set; }

		[DataMember]
		public double UnityCheckConcreteEdgefailureRes { get; set; }

		[DataMember]
		public double UnityCheckConcretePullOutRes { get; set; }

		[DataMember]
		public double UnityCheckConcreteShearBreakOutRes { get; set; }

		[DataMember]
		public double UnityCheckConeTensionRes { get; set; }

		[DataMember]
		public double UnityCheckPryOutfailureResistanceRes { get; set; }

		[DataMember]
		public double UnityCheckShear { get; set; }

		[DataMember]
		public double UnityCheckShearMax { get; set; }

		[DataMember]
		public double UnityCheckShearRes { get; set; }

		[DataMember]
		public double UnityCheckTearOut { get; set; }

		[DataMember]
		public double UnityCheckTension { get; set; }

		[DataMember]
		public double UnityCheckTensionMax { get; set; }

		[DataMember]
		public double UnityCheckTensionRes { get; set; }

		[DataMember]
		public double Vbr { get; set; }

		[DataMember]
		public double Vnpb_IS { get; set; }

		[DataMember]
		public double Vnsb_IS { get; set; }

		[DataMember]
		public double Vnsf_IS { get; set; }

		[DataMember]
		public double Vrkc { get; set; }

		[DataMember]
		public double Vrkc0 { get; set; }

		[DataMember]
		public double Vrkcp { get; set; }

		[DataMember]
		public double Vrks { get; set; }

		[DataMember]
		public double Vrks0 { get; set; }

		[DataMember]
		public double Vrks1 { get; set; }

		[DataMember]
		public double Vrks2 { get; set; }

		[DataMember]
		public double WasherThickness { get; set; }

		[DataMember]
		public double Wel { get; set; }

		[DataMember]
		public double Wpl { get; set; }

		[DataMember]
		public double Z { get; set; }

		[DataMember]
		public double Ze { get; set; }

		[DataMember]
		public double ds { get; set; }

		[DataMember]
		public double fbc_CHN { get; set; }

		[DataMember]
		public double fbt_CHN { get; set; }

		[DataMember]
		public double fbv_CHN { get; set; }

		[DataMember]
		public double kbTheta { get; set; }

		[DataMember]
		public double kb_IS { get; set; }

		[DataMember]
		public double lambda { get; set; }

		[DataMember]
		public double lambdaA { get; set; }

		[DataMember]
		public double lambdaN { get; set; }

		[DataMember]
		public double le { get; set; }

		[DataMember]
		public double r { get; set; }
	}
}
