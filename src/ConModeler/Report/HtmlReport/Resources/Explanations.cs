using System.Globalization;
using System.Resources;

namespace ConModeler.Report.HtmlReport.Resources
{
	/// <summary>
	/// Strongly typed access to the Explanations resource strings: each property reads its key from the
	/// resources for <see cref="Culture"/>.
	/// </summary>
	public class Explanations
	{
		private static ResourceManager resourceManager;

		public static ResourceManager ResourceManager => resourceManager ??= new ResourceManager("ConModeler.Report.HtmlReport.Resources.Explanations", typeof(Explanations).Assembly);

		public static CultureInfo Culture { get; set; }

		public static string AbGross => ResourceManager.GetString(nameof(AbGross), Culture);

		public static string As => ResourceManager.GetString(nameof(As), Culture);

		public static string Av => ResourceManager.GetString(nameof(Av), Culture);

		public static string BearCheck => ResourceManager.GetString(nameof(BearCheck), Culture);

		public static string Cr => ResourceManager.GetString(nameof(Cr), Culture);

		public static string Fcr => ResourceManager.GetString(nameof(Fcr), Culture);

		public static string Fe => ResourceManager.GetString(nameof(Fe), Culture);

		public static string FillersReductionFactor => ResourceManager.GetString(nameof(FillersReductionFactor), Culture);

		public static string FillersThickness => ResourceManager.GetString(nameof(FillersThickness), Culture);

		public static string FntCustom => ResourceManager.GetString(nameof(FntCustom), Culture);

		public static string FntMod => ResourceManager.GetString(nameof(FntMod), Culture);

		public static string Fnt_AISC => ResourceManager.GetString(nameof(Fnt_AISC), Culture);

		public static string Fnv => ResourceManager.GetString(nameof(Fnv), Culture);

		public static string FnvCustomThread => ResourceManager.GetString(nameof(FnvCustomThread), Culture);

		public static string Fup_AM => ResourceManager.GetString(nameof(Fup_AM), Culture);

		public static string Fy => ResourceManager.GetString(nameof(Fy), Culture);

		public static string I => ResourceManager.GetString(nameof(I), Culture);

		public static string InterCheck => ResourceManager.GetString(nameof(InterCheck), Culture);

		public static string Lc => ResourceManager.GetString(nameof(Lc), Culture);

		public static string Lgap => ResourceManager.GetString(nameof(Lgap), Culture);

		public static string Mf => ResourceManager.GetString(nameof(Mf), Culture);

		public static string Mr => ResourceManager.GetString(nameof(Mr), Culture);

		public static string NfStandoff => ResourceManager.GetString(nameof(NfStandoff), Culture);

		public static string Omega => ResourceManager.GetString(nameof(Omega), Culture);

		public static string OmegaB => ResourceManager.GetString(nameof(OmegaB), Culture);

		public static string OmegaCombo => ResourceManager.GetString(nameof(OmegaCombo), Culture);

		public static string OmegaTS => ResourceManager.GetString(nameof(OmegaTS), Culture);

		public static string ShearCheck => ResourceManager.GetString(nameof(ShearCheck), Culture);

		public static string StandoffBendingRes => ResourceManager.GetString(nameof(StandoffBendingRes), Culture);

		public static string StandoffCompressiveRes => ResourceManager.GetString(nameof(StandoffCompressiveRes), Culture);

		public static string StandoffInteractionConcrete => ResourceManager.GetString(nameof(StandoffInteractionConcrete), Culture);

		public static string StandoffInteractionSteel => ResourceManager.GetString(nameof(StandoffInteractionSteel), Culture);

		public static string StandoffShearRes => ResourceManager.GetString(nameof(StandoffShearRes), Culture);

		public static string StandoffTensileRes => ResourceManager.GetString(nameof(StandoffTensileRes), Culture);

		public static string Sx => ResourceManager.GetString(nameof(Sx), Culture);

		public static string Table => ResourceManager.GetString(nameof(Table), Culture);

		public static string TearoutDistAISC => ResourceManager.GetString(nameof(TearoutDistAISC), Culture);

		public static string TearoutPlateThickness => ResourceManager.GetString(nameof(TearoutPlateThickness), Culture);

		public static string TensionCheck => ResourceManager.GetString(nameof(TensionCheck), Culture);

		public static string TensionShearCheckFailed => ResourceManager.GetString(nameof(TensionShearCheckFailed), Culture);

		public static string TensionShearNoNeed2Check => ResourceManager.GetString(nameof(TensionShearNoNeed2Check), Culture);

		public static string Tr => ResourceManager.GetString(nameof(Tr), Culture);

		public static string VfStandoff => ResourceManager.GetString(nameof(VfStandoff), Culture);

		public static string Where => ResourceManager.GetString(nameof(Where), Culture);

		public static string Z => ResourceManager.GetString(nameof(Z), Culture);

		public static string dBolt => ResourceManager.GetString(nameof(dBolt), Culture);

		public static string ds => ResourceManager.GetString(nameof(ds), Culture);

		public static string frv => ResourceManager.GetString(nameof(frv), Culture);

		public static string rGyration => ResourceManager.GetString(nameof(rGyration), Culture);

		public static string A1 => ResourceManager.GetString(nameof(A1), Culture);

		public static string A1Bearing => ResourceManager.GetString(nameof(A1Bearing), Culture);

		public static string A2 => ResourceManager.GetString(nameof(A2), Culture);

		public static string Abm => ResourceManager.GetString(nameof(Abm), Culture);

		public static string AlphaV_AM => ResourceManager.GetString(nameof(AlphaV_AM), Culture);

		public static string Ase => ResourceManager.GetString(nameof(Ase), Culture);

		public static string AvcShearLug => ResourceManager.GetString(nameof(AvcShearLug), Culture);

		public static string Awe => ResourceManager.GetString(nameof(Awe), Culture);

		public static string BaseMetalCheck => ResourceManager.GetString(nameof(BaseMetalCheck), Culture);

		public static string BaseShearCheck => ResourceManager.GetString(nameof(BaseShearCheck), Culture);

		public static string BearCapacityCheck => ResourceManager.GetString(nameof(BearCapacityCheck), Culture);

		public static string CharacteristicYieldStrength => ResourceManager.GetString(nameof(CharacteristicYieldStrength), Culture);

		public static string CompressiveForce => ResourceManager.GetString(nameof(CompressiveForce), Culture);

		public static string CompressiveResCheck => ResourceManager.GetString(nameof(CompressiveResCheck), Culture);

		public static string CrtBreakoutCheck => ResourceManager.GetString(nameof(CrtBreakoutCheck), Culture);

		public static string CrtBreakoutShear => ResourceManager.GetString(nameof(CrtBreakoutShear), Culture);

		public static string CrtBreakoutTens => ResourceManager.GetString(nameof(CrtBreakoutTens), Culture);

		public static string CrtPryout => ResourceManager.GetString(nameof(CrtPryout), Culture);

		public static string CrtPullout => ResourceManager.GetString(nameof(CrtPullout), Culture);

		public static string CrtSidefaceBlowout => ResourceManager.GetString(nameof(CrtSidefaceBlowout), Culture);

		public static string DesignValuesUsedInAnalysis => ResourceManager.GetString(nameof(DesignValuesUsedInAnalysis), Culture);

		public static string Du => ResourceManager.GetString(nameof(Du), Culture);

		public static string Fexx => ResourceManager.GetString(nameof(Fexx), Culture);

		public static string Fnbm => ResourceManager.GetString(nameof(Fnbm), Culture);

		public static string Fnw => ResourceManager.GetString(nameof(Fnw), Culture);

		public static string ForceLevelAdjustmentFactor => ResourceManager.GetString(nameof(ForceLevelAdjustmentFactor), Culture);

		public static string FrictionCoeff => ResourceManager.GetString(nameof(FrictionCoeff), Culture);

		public static string FtASD => ResourceManager.GetString(nameof(FtASD), Culture);

		public static string FtLFRD => ResourceManager.GetString(nameof(FtLFRD), Culture);

		public static string HssWelds => ResourceManager.GetString(nameof(HssWelds), Culture);

		public static string Ksc => ResourceManager.GetString(nameof(Ksc), Culture);

		public static string ModulusOfElasticity => ResourceManager.GetString(nameof(ModulusOfElasticity), Culture);

		public static string Nt => ResourceManager.GetString(nameof(Nt), Culture);

		public static string Ny => ResourceManager.GetString(nameof(Ny), Culture);

		public static string OmegaC => ResourceManager.GetString(nameof(OmegaC), Culture);

		public static string OmegaSlip => ResourceManager.GetString(nameof(OmegaSlip), Culture);

		public static string OmegaW => ResourceManager.GetString(nameof(OmegaW), Culture);

		public static string Pa => ResourceManager.GetString(nameof(Pa), Culture);

		public static string PhiBearingHoles => ResourceManager.GetString(nameof(PhiBearingHoles), Culture);

		public static string PhiC => ResourceManager.GetString(nameof(PhiC), Culture);

		public static string PhiCombo => ResourceManager.GetString(nameof(PhiCombo), Culture);

		public static string PhiSlip => ResourceManager.GetString(nameof(PhiSlip), Culture);

		public static string PhiTS => ResourceManager.GetString(nameof(PhiTS), Culture);

		public static string PropertiesAtElevatedTemperaturesSteel => ResourceManager.GetString(nameof(PropertiesAtElevatedTemperaturesSteel), Culture);

		public static string RatioExpectedToMinimumYieldStrength => ResourceManager.GetString(nameof(RatioExpectedToMinimumYieldStrength), Culture);

		public static string ReductionFactorForProportionalLimit => ResourceManager.GetString(nameof(ReductionFactorForProportionalLimit), Culture);

		public static string ReductionFactorForSlopeOfLinearElasticRange => ResourceManager.GetString(nameof(ReductionFactorForSlopeOfLinearElasticRange), Culture);

		public static string ReductionFactorForYieldStrength => ResourceManager.GetString(nameof(ReductionFactorForYieldStrength), Culture);

		public static string ResistanceFactorForSteelMaterial => ResourceManager.GetString(nameof(ResistanceFactorForSteelMaterial), Culture);

		public static string SafetyFactorForSteelMaterial => ResourceManager.GetString(nameof(SafetyFactorForSteelMaterial), Culture);

		public static string SlipCheck => ResourceManager.GetString(nameof(SlipCheck), Culture);

		public static string StandoffInteraction => ResourceManager.GetString(nameof(StandoffInteraction), Culture);

		public static string StandoffInteractionConcreteAISC => ResourceManager.GetString(nameof(StandoffInteractionConcreteAISC), Culture);

		public static string Tb => ResourceManager.GetString(nameof(Tb), Culture);

		public static string WeldCheck => ResourceManager.GetString(nameof(WeldCheck), Culture);

		public static string compRes => ResourceManager.GetString(nameof(compRes), Culture);

		public static string confinementCoeff => ResourceManager.GetString(nameof(confinementCoeff), Culture);

		public static string fc => ResourceManager.GetString(nameof(fc), Culture);

		public static string fp => ResourceManager.GetString(nameof(fp), Culture);

		public static string hf => ResourceManager.GetString(nameof(hf), Culture);

		public static string mi => ResourceManager.GetString(nameof(mi), Culture);

		public static string nb => ResourceManager.GetString(nameof(nb), Culture);

		public static string numOfFrictionSurfaces => ResourceManager.GetString(nameof(numOfFrictionSurfaces), Culture);

		public static string numOfTensAnc => ResourceManager.GetString(nameof(numOfTensAnc), Culture);

		public static string omegaWresFactor => ResourceManager.GetString(nameof(omegaWresFactor), Culture);

		public static string phi => ResourceManager.GetString(nameof(phi), Culture);

		public static string phiBr => ResourceManager.GetString(nameof(phiBr), Culture);

		public static string phiS => ResourceManager.GetString(nameof(phiS), Culture);

		public static string phiWresFactor => ResourceManager.GetString(nameof(phiWresFactor), Culture);

		public static string psiAlphaVShearLug => ResourceManager.GetString(nameof(psiAlphaVShearLug), Culture);

		public static string thetaWeld_FromLongAxis => ResourceManager.GetString(nameof(thetaWeld_FromLongAxis), Culture);
	}
}
