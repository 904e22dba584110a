/*
 * Assembles a chain of anchorage calculation decorators, each wrapping the one built before it,
 * and passes each a flag that decides whether its step is executable. The flags come from public
 * predicates that read the anchor result data: the axial, shear and moment forces, the base plate
 * contact type, the shear transfer method, the anchor type and, for the concrete checks, a formula
 * context cast from the same object. The predicates combine these with the design code type and
 * the steel and concrete editions held in the two fields. Axial forces pass through GetAxialForce
 * before any sign test, so small forces count as zero.
 */
using SyneLin.Connections.Data;
using SyneLin.WsLibCssService;
using GALVENO.StructModel.CodeEditions;
using PrideZa.ConnectionBasicTypes.Check.Anchorage.AnchorsCalculationTypes;
using System;
using PrideZa.ConnectionBasicTypes.Data;
using PrideZa.ConnectionBasicTypes.Check.Anchors.AnchorsCalculationTypes;

namespace PrideZa.ConnectionBasicTypes
{
	public class AnchorageTypeFactory(CodeType codeType, GALVENO.StructModel.CodeEditions.ICodeEditionData codeEditionData) : IAnchorageTypeFactory
	{
		/// <summary>
		/// The code type drives most predicates. The edition data is read only when this equals
		/// Aisc, because of the short-circuit in the three edition helpers at the end.
		/// </summary>
		private readonly CodeType codeType = codeType;
		/// <summary>
		/// A null edition object fails at construction with ArgumentNullException, not later during
		/// a check.
		/// </summary>
		private readonly ICodeEditionData codeEditionData = codeEditionData ?? throw new ArgumentNullException(nameof(codeEditionData));

		/// <summary>
		/// Same chain as the hooked overload, with a null hook handed to every decorator.
		/// </summary>
		public IAnchorageCalculation GetAnchorageCalculation(IAnchorCheckResData ctx)
		{
			return GetAnchorageType(ctx, null);
		}

		public IAnchorageCalculation GetAnchorageCalculation(IAnchorCheckResData ctx, IAnchorageCalculationHook hook)
		{
			return GetAnchorageType(ctx, hook);
		}

		/// <summary>
		/// Each new decorator receives the previous one, so the last one created, the bearing step,
		/// is the outermost object returned.
		/// </summary>
		private IAnchorageCalculation GetAnchorageType(IAnchorCheckResData ctx, IAnchorageCalculationHook hook)
		{
			IAnchorageCalculation anchorageCalculation = new AnchorageCalculation(ctx);
			// With no result data, only the base calculation comes back, because every predicate
			// below dereferences ctx.
			if (ctx is null)
			{
				return anchorageCalculation;
			}

			// A zero or snapped-to-zero axial force still shows tension, since the test is greater
			// than or equal to zero.
			anchorageCalculation = new AnchorageBaseTensileForceCalculation(anchorageCalculation, ShowTensionForceInAnchor(ctx), hook);

			// Shear counts as shown when ShearForceTransfer is Anchors or Both. It is hidden only
			// when transfer is by shear lug alone.
			anchorageCalculation = new AnchorageBaseShearForceCalculation(anchorageCalculation, ShowShearForceInAnchor(ctx), hook);

			// The ASD step runs for direct or mortar contact under an Aisc ASD steel edition. Most
			// steel and concrete steps below are switched off under ASD.
			anchorageCalculation = new AnchorageAiscAsdCalculation(anchorageCalculation, !IsBasePlateContactGap(ctx.BasePlateContactType) &&
					this.IsAmericanSteelEditionASD(), hook);

			anchorageCalculation = new AnchorageBaseTensionCalculation(anchorageCalculation,
				CalculateSteelFailureUnderTension(ctx), hook);

			anchorageCalculation = new AnchorageStandOffTensionCalculation(anchorageCalculation,
				CalculateStandOffTensileResistance(ctx), hook);

			anchorageCalculation = new AnchorageStandOffCompressionCalculation(anchorageCalculation,
				CalculateStandOffCompressiveResistance(ctx), hook);

			anchorageCalculation = new AnchorageConeTensionBreakoutCalculation(anchorageCalculation,
				CalculateConcreteConeFailure(ctx), hook);

			anchorageCalculation = new AnchorageWashersTensionPulloutCalculation(anchorageCalculation,
				CalculatePulloutFailure(ctx), hook);

			anchorageCalculation = new AnchorageWashersTensionBlowoutCalculation(anchorageCalculation,
				CalculateConcreteBlowoutFailure(ctx), hook);

			anchorageCalculation = new AnchorageBaseShearCalculation(anchorageCalculation, CalculateSteelFailureUnderShearWithoutLeverArm(ctx), hook);

			anchorageCalculation = new AnchorageLeverArmShearCalculation(anchorageCalculation, CalculateSteelFailureUnderShearWithLeverArm(ctx), hook);

			anchorageCalculation = new AnchorageStandOffShearCalculation(anchorageCalculation, CalculateStandOffShearResistance(ctx), hook);

			anchorageCalculation = new AnchorageShearBreakOutCalculation(anchorageCalculation, CalculateConcreteEdgeFailure(ctx), hook);

			anchorageCalculation = new AnchoragePryOutCalculation(anchorageCalculation, CalculateConcretePryoutFailure(ctx), hook);

			anchorageCalculation = new AnchorageStandOffBendingCalculation(anchorageCalculation, CalculateStandOffBendingResistance(ctx), hook);

			anchorageCalculation = new AnchorageUnityChecksCalculationDirectAnchors(anchorageCalculation,
					CalculateUnityChecksForDirectAnchors(ctx), hook);

			anchorageCalculation = new AnchorageUnityChecksCalculationDirectAnchorsExtended(anchorageCalculation,
					CalculateUnityChecksForDirectAnchorsExtended(ctx), hook);

			anchorageCalculation = new AnchorageUnityChecksCalculationMortarAnchors(anchorageCalculation,
					CalculateUnityChecksForMortarAnchors(ctx), hook);

			anchorageCalculation = new AnchorageUnityChecksCalculationMortarAnchorsExtended(anchorageCalculation,
					CalculateUnityChecksForMortarAnchorsExtended(ctx), hook);

			anchorageCalculation = new AnchorageUnityChecksCalculationMortarAnchorsSNIP(anchorageCalculation,
					CalculateUnityChecksForMortarAnchorsSNIP(ctx), hook);

			anchorageCalculation = new AnchorageUnityChecksCalculationStandOffAnchorsInTension(anchorageCalculation,
					CalculateUnityChecksForStandOffAnchorsInTension(ctx), hook);

			anchorageCalculation = new AnchorageUnityChecksCalculationStandOffAnchorsInTensionExtended(anchorageCalculation,
					CalculateUnityChecksForStandOffAnchorsInTensionExtended(ctx), hook);

			anchorageCalculation = new PrideZa.ConnectionBasicTypes.Check.Anchors.AnchorsCalculationTypes.AnchorageUnityChecksCalculationStandOffAnchorsInTensionSNIP(anchorageCalculation,
					CalculateUnityChecksForStandOffAnchorsInTensionSNIP(ctx), hook);

			anchorageCalculation = new AnchorageUnityChecksCalculationStandOffAnchorsInTensionAsd(anchorageCalculation,
					CalculateUnityChecksForStandOffAnchorsInTensionASD(ctx), hook);

			anchorageCalculation = new AnchorageUnityChecksCalculationStandOffAnchorsInCompression(anchorageCalculation,
					CalculateUnityChecksForStandOffAnchorsInCompression(ctx), hook);

			anchorageCalculation = new AnchorageUnityChecksCalculationStandOffAnchorsInCompressionSNIP(anchorageCalculation,
				CalculateUnityChecksForStandOffAnchorsInCompressionSNIP(ctx), hook);

			anchorageCalculation = new AnchorageUnityChecksCalculationStandOffAnchorsInCompressionAsd(anchorageCalculation,
				CalculateUnityChecksForStandOffAnchorsInCompressionASD(ctx), hook);

			// Bearing is the one step whose flag is a constant true.
			anchorageCalculation = new AnchorageBearingCalculation(anchorageCalculation, true, hook);

			return anchorageCalculation;
		}

		/// <summary>
		/// For gap contact with compression or zero axial force, exactly one of these three
		/// compression predicates holds. It is the ASD one when codeType is Aisc with an ASD
		/// edition, the SNIP one when codeType is CsaAisc, and the plain one for every other code.
		/// </summary>
		public bool CalculateUnityChecksForStandOffAnchorsInCompressionASD(IAnchorCheckResData ctx) =>
			IsCompressionOrZeroForce(GetAxialForce(ctx.BoltTensionForce)) &&
				IsBasePlateContactGap(ctx.BasePlateContactType) && IsAmericanSteelEditionASD();

		public bool CalculateUnityChecksForStandOffAnchorsInCompressionSNIP(IAnchorCheckResData ctx) =>
			IsCompressionOrZeroForce(GetAxialForce(ctx.BoltTensionForce)) &&
				IsBasePlateContactGap(ctx.BasePlateContactType) && codeType == CodeType.CsaAisc;

		public bool CalculateUnityChecksForStandOffAnchorsInCompression(IAnchorCheckResData ctx) =>
			IsCompressionOrZeroForce(GetAxialForce(ctx.BoltTensionForce)) && IsBasePlateContactGap(ctx.BasePlateContactType) &&
				 codeType != CodeType.CsaAisc && !IsAmericanSteelEditionASD();

		/// <summary>
		/// For gap contact with tension or zero axial force, exactly one of these four tension
		/// predicates holds. The order is Aisc ASD, then CsaAisc, then the four Eurocode types,
		/// then any remaining code.
		/// </summary>
		public bool CalculateUnityChecksForStandOffAnchorsInTensionASD(IAnchorCheckResData ctx) =>
			IsTensionOrZeroForce(GetAxialForce(ctx.BoltTensionForce)) &&
				IsBasePlateContactGap(ctx.BasePlateContactType) && IsAmericanSteelEditionASD();

		public bool CalculateUnityChecksForStandOffAnchorsInTensionSNIP(IAnchorCheckResData ctx) =>
			IsTensionOrZeroForce(GetAxialForce(ctx.BoltTensionForce)) &&
				IsBasePlateContactGap(ctx.BasePlateContactType) && codeType == CodeType.CsaAisc;

		public bool CalculateUnityChecksForStandOffAnchorsInTensionExtended(IAnchorCheckResData ctx) =>
			IsTensionOrZeroForce(GetAxialForce(ctx.BoltTensionForce)) &&
				IsBasePlateContactGap(ctx.BasePlateContactType) &&
				 (codeType == CodeType.EurocodeCenEn || codeType == CodeType.EurocodeCenEnFr
				 || codeType == CodeType.EurocodeCenEnDe || codeType == CodeType.EurocodeCenEnNl);

		public bool CalculateUnityChecksForStandOffAnchorsInTension(IAnchorCheckResData ctx) =>
			IsTensionOrZeroForce(GetAxialForce(ctx.BoltTensionForce)) &&
				IsBasePlateContactGap(ctx.BasePlateContactType) &&
				 codeType != CodeType.EurocodeCenEn && codeType != CodeType.EurocodeCenEnFr && 
				 codeType != CodeType.EurocodeCenEnDe && codeType != CodeType.EurocodeCenEnNl &&
				 codeType != CodeType.CsaAisc && !IsAmericanSteelEditionASD();

		/// <summary>
		/// With mortar contact, at most one of these three mortar predicates holds. Under Aisc with
		/// an ASD steel edition, none of them runs.
		/// </summary>
		public bool CalculateUnityChecksForMortarAnchorsSNIP(IAnchorCheckResData ctx) =>
			IsBasePlateContactMortar(ctx.BasePlateContactType) && codeType == CodeType.CsaAisc;

		/// <summary>
		/// The Aisc branch needs both an LRFD steel edition and the Aci_318_25 concrete edition.
		/// </summary>
		public bool CalculateUnityChecksForMortarAnchorsExtended(IAnchorCheckResData ctx) =>
			IsBasePlateContactMortar(ctx.BasePlateContactType) &&
				 (codeType == CodeType.EurocodeCenEn || codeType == CodeType.EurocodeCenEnFr
				 || codeType == CodeType.EurocodeCenEnDe || codeType == CodeType.EurocodeCenEnNl
				 || (IsAmericanSteelEditionLRFD() && IsAmericanConcreteEdition25OrLater()));

		public bool CalculateUnityChecksForMortarAnchors(IAnchorCheckResData ctx) =>
			IsBasePlateContactMortar(ctx.BasePlateContactType) &&
				 codeType != CodeType.EurocodeCenEn && codeType != CodeType.EurocodeCenEnFr &&
				 codeType != CodeType.EurocodeCenEnDe && codeType != CodeType.EurocodeCenEnNl
				 && codeType != CodeType.CsaAisc && !IsAmericanSteelEditionASD() && !IsAmericanConcreteEdition25OrLater();

		/// <summary>
		/// The extended and plain direct-contact predicates never hold together. Plain excludes the
		/// Eurocode types and Aci_318_25, while extended requires one of them. Plain does not
		/// exclude CsaAisc, so CsaAisc with direct contact takes the plain path.
		/// </summary>
		public bool CalculateUnityChecksForDirectAnchorsExtended(IAnchorCheckResData ctx) =>
			IsBasePlateContactDirect(ctx.BasePlateContactType) &&
				 (codeType == CodeType.EurocodeCenEn || codeType == CodeType.EurocodeCenEnFr
				 || codeType == CodeType.EurocodeCenEnDe || codeType == CodeType.EurocodeCenEnNl
				 || (IsAmericanSteelEditionLRFD() && IsAmericanConcreteEdition25OrLater()));

		public bool CalculateUnityChecksForDirectAnchors(IAnchorCheckResData ctx) =>
			IsBasePlateContactDirect(ctx.BasePlateContactType) &&
				 codeType != CodeType.EurocodeCenEn && codeType != CodeType.EurocodeCenEnFr &&
				 codeType != CodeType.EurocodeCenEnDe && codeType != CodeType.EurocodeCenEnNl
				 && !IsAmericanSteelEditionASD() && !IsAmericanConcreteEdition25OrLater();

		/// <summary>
		/// Needs no code or edition test, only positive shear and gap contact.
		/// </summary>
		public static bool CalculateStandOffShearResistance(IAnchorCheckResData ctx) =>
			IsShearForce(ctx.BoltShearForce) && IsBasePlateContactGap(ctx.BasePlateContactType);

		/// <summary>
		/// Mortar contact with shear through Anchors or Both selects the lever-arm shear check.
		/// </summary>
		public bool CalculateSteelFailureUnderShearWithLeverArm(IAnchorCheckResData ctx) =>
			IsShearForce(ctx.BoltShearForce) && IsBasePlateContactMortar(ctx.BasePlateContactType) &&
				 IsShearTransferedByAnchors(ctx.ShearForceTransfer) && !IsAmericanSteelEditionASD();

		/// <summary>
		/// Direct contact selects the shear check without lever arm. This one does not look at the
		/// shear transfer method.
		/// </summary>
		public bool CalculateSteelFailureUnderShearWithoutLeverArm(IAnchorCheckResData ctx) =>
			IsShearForce(ctx.BoltShearForce) && IsBasePlateContactDirect(ctx.BasePlateContactType) && !IsAmericanSteelEditionASD();

		/// <summary>
		/// A snapped-zero axial force makes both this and the compressive stand-off predicate true,
		/// so both stand-off checks run.
		/// </summary>
		public static bool CalculateStandOffTensileResistance(IAnchorCheckResData ctx) =>
			IsTensionOrZeroForce(GetAxialForce(ctx.BoltTensionForce)) && IsBasePlateContactGap(ctx.BasePlateContactType);

		/// <summary>
		/// Any contact other than gap, meaning direct or mortar, enables the steel tension check.
		/// </summary>
		public bool CalculateSteelFailureUnderTension(IAnchorCheckResData ctx) =>
			IsTensionOrZeroForce(GetAxialForce(ctx.BoltTensionForce)) && !IsBasePlateContactGap(ctx.BasePlateContactType) && !IsAmericanSteelEditionASD();

		public static bool CalculateStandOffCompressiveResistance(IAnchorCheckResData ctx) =>
			IsCompressionOrZeroForce(GetAxialForce(ctx.BoltTensionForce)) && IsBasePlateContactGap(ctx.BasePlateContactType);

		public static bool ShowTensionForceInAnchor(IAnchorCheckResData ctx) =>
			IsTensionOrZeroForce(GetAxialForce(ctx.BoltTensionForce));

		public static bool ShowShearForceInAnchor(IAnchorCheckResData ctx) =>
			IsShearForce(ctx.BoltShearForce) && !IsShearTransferedByShearLug(ctx.ShearForceTransfer);

		/// <summary>
		/// Only a strictly positive moment counts, so zero moment skips the bending check.
		/// </summary>
		public static bool CalculateStandOffBendingResistance(IAnchorCheckResData ctx) =>
			IsMomentForce(ctx.BoltMomentForce) && IsBasePlateContactGap(ctx.BasePlateContactType);

		/// <summary>
		/// The formula context is fetched before any condition is tested. A result object that does
		/// not implement IAnchorFormulasContext throws even when the shear force is zero.
		/// </summary>
		public bool CalculateConcreteEdgeFailure(IAnchorCheckResData ctx)
		{
			IAnchorFormulasContext formulaCtx = GetAnchorFormulasContext(ctx);
			return IsShearForce(ctx.BoltShearForce) && formulaCtx.AreBasePlatesAnchorsOfSameType &&
					!formulaCtx.IsAnchorInteractingInShearWithAnchorsOfAnotherBasePlate &&
					!formulaCtx.AreMoreWinklersOnOneConcreteBlockAndMoreSurfaces &&
					IsConeBreakoutCheckTypeBothOrShear(formulaCtx.ConeBreakoutCheckType) &&
					IsShearTransferedByAnchors(ctx.ShearForceTransfer) && !IsAmericanSteelEditionASD();
		}

		/// <summary>
		/// This one is triggered by shear force, yet it filters on the tension-side interaction
		/// flag and the Both-or-Tension mask, unlike the edge check above.
		/// </summary>
		public bool CalculateConcretePryoutFailure(IAnchorCheckResData ctx)
		{
			IAnchorFormulasContext formulaCtx = GetAnchorFormulasContext(ctx);
			return IsShearForce(ctx.BoltShearForce) && formulaCtx.AreBasePlatesAnchorsOfSameType &&
					!formulaCtx.IsAnchorInteractingInTensionWithAnchorsOfAnotherBasePlate &&
					!formulaCtx.AreMoreWinklersOnOneConcreteBlockAndMoreSurfaces &&
					IsConeBreakoutCheckTypeBothOrTension(formulaCtx.ConeBreakoutCheckType) && !IsAmericanSteelEditionASD();
		}

		/// <summary>
		/// Uses a strict tension test, so a force snapped to zero, for example 40 becoming 0, skips
		/// the cone check even though tension is shown.
		/// </summary>
		public bool CalculateConcreteConeFailure(IAnchorCheckResData ctx)
		{
			IAnchorFormulasContext formulaCtx = GetAnchorFormulasContext(ctx);
			return IsTensionForce(GetAxialForce(ctx.BoltTensionForce)) && formulaCtx.AreBasePlatesAnchorsOfSameType &&
					!formulaCtx.IsAnchorInteractingInTensionWithAnchorsOfAnotherBasePlate &&
					!formulaCtx.AreMoreWinklersOnOneConcreteBlockAndMoreSurfaces &&
					IsConeBreakoutCheckTypeBothOrTension(formulaCtx.ConeBreakoutCheckType) && !IsAmericanSteelEditionASD();
		}

		/// <summary>
		/// Only anchor types other than straight, general, hook and reinforcement qualify. Unlike
		/// the cone check, no interaction or winkler flags are tested here.
		/// </summary>
		public bool CalculateConcreteBlowoutFailure(IAnchorCheckResData ctx)
		{
			IAnchorFormulasContext formulaCtx = GetAnchorFormulasContext(ctx);
			return IsTensionForce(GetAxialForce(ctx.BoltTensionForce)) && formulaCtx.AreBasePlatesAnchorsOfSameType &&
				 !IsAnchorTypeStraight(ctx.AnchorType) && !IsAnchorTypeGeneralAnchor(ctx.AnchorType) && !IsAnchorTypeHook(ctx.AnchorType) &&
				 !IsAnchorTypeReinforcement(ctx.AnchorType) && !IsAmericanSteelEditionASD();
		}

		/// <summary>
		/// Has no force test, so pullout is enabled under compression too, for any anchor type
		/// except straight and general when not ASD.
		/// </summary>
		public bool CalculatePulloutFailure(IAnchorCheckResData ctx) =>
			!IsAnchorTypeStraight(ctx.AnchorType) && !IsAnchorTypeGeneralAnchor(ctx.AnchorType) && !IsAmericanSteelEditionASD();

		/// <summary>
		/// HasFlag tests bit containment, not equality. Any value whose set bits all lie within
		/// Both or Tension passes, and by HasFlag's rules a zero value passes as well.
		/// </summary>
		public static bool IsConeBreakoutCheckTypeBothOrTension(ConeBreakoutCheckType coneBreakoutCheckType) =>
			(ConeBreakoutCheckType.Both | ConeBreakoutCheckType.Tension).HasFlag(coneBreakoutCheckType);

		public static bool IsConeBreakoutCheckTypeBothOrShear(ConeBreakoutCheckType coneBreakoutCheckType) =>
			(ConeBreakoutCheckType.Both | ConeBreakoutCheckType.Shear).HasFlag(coneBreakoutCheckType);

		/// <summary>
		/// Rounds an anchor force smaller than 100 in magnitude to the nearest multiple of 100
		/// </summary>
		public static double GetAxialForce(double calculatedAxialForce)
		{
			// Math.Round uses round-half-to-even here. For example, 60 becomes 0.6, then 1, then
			// 100; 50 becomes 0.5, then 0, then 0; -50 gives -0.0. Forces up to 50 in magnitude
			// therefore read as zero. Zero, including negative zero, satisfies both the
			// tension-or-zero and the compression-or-zero tests.
			double multiplicator = 100.0D;
			if (Math.Abs(calculatedAxialForce) < multiplicator)
			{
				return Math.Round(calculatedAxialForce / multiplicator) * multiplicator;
			}

			return calculatedAxialForce;
		}

		/// <summary>
		/// Strict here, while the two tests below include zero. Which one a predicate uses decides
		/// whether a zero force enables the check.
		/// </summary>
		private static bool IsTensionForce(double axialForce) => axialForce > 0.0D;

		private static bool IsTensionOrZeroForce(double axialForce) => axialForce >= 0.0D;

		private static bool IsCompressionOrZeroForce(double axialForce) => axialForce <= 0.0D;

		private static bool IsShearForce(double shearForce) => shearForce > 0.0D;

		private static bool IsMomentForce(double momentForce) => momentForce > 0.0D;

		private static bool IsAnchorTypeStraight(AnchorType anchorType) => anchorType == AnchorType.Straight;

		private static bool IsAnchorTypeGeneralAnchor(AnchorType anchorType) => anchorType == AnchorType.GeneralAnchor;

		private static bool IsAnchorTypeHook(AnchorType anchorType) => anchorType == AnchorType.Hook;

		private static bool IsAnchorTypeReinforcement(AnchorType anchorType) => anchorType == AnchorType.Reinforcement;

		private static bool IsBasePlateContactGap(BasePlateContactType basePlateContact) => basePlateContact == BasePlateContactType.Gap;

		private static bool IsBasePlateContactDirect(BasePlateContactType basePlateContact) => basePlateContact == BasePlateContactType.Direct;

		private static bool IsBasePlateContactMortar(BasePlateContactType basePlateContact) => basePlateContact == BasePlateContactType.Mortar;

		/// <summary>
		/// Both counts as transfer through anchors, so the anchor shear checks still apply when a
		/// shear lug also takes part.
		/// </summary>
		private static bool IsShearTransferedByAnchors(ShearForceTransferMethods shearForceTransfer) => shearForceTransfer == ShearForceTransferMethods.Anchors || shearForceTransfer == ShearForceTransferMethods.Both;

		private static bool IsShearTransferedByShearLug(ShearForceTransferMethods shearForceTransfer) => shearForceTransfer == ShearForceTransferMethods.ShearLug;

		/// <summary>
		/// The result data must also implement the formula context interface. Otherwise the four
		/// concrete predicates fail with InvalidCastException.
		/// </summary>
		private static IAnchorFormulasContext GetAnchorFormulasContext(IAnchorCheckResData ctx) =>
			ctx as IAnchorFormulasContext ?? throw new InvalidCastException("AnchorageTypeFactory - GetAnchorFormulasContext");

		/// <summary>
		/// Short-circuit means SteelEdition is read only when codeType is Aisc.
		/// </summary>
		private bool IsAmericanSteelEditionASD() =>
			codeType == CodeType.Aisc && codeEditionData.SteelEdition.IsASD();

		private bool IsAmericanSteelEditionLRFD() =>
			codeType == CodeType.Aisc && codeEditionData.SteelEdition.IsLRFD();

		/// <summary>
		/// Only Aci_318_25 yields true. The switch has no default arm, so under Aisc any other
		/// ConcreteCodeEdition value throws SwitchExpressionException. Under other code types the
		/// switch is not evaluated.
		/// </summary>
		private bool IsAmericanConcreteEdition25OrLater() =>
			codeType == CodeType.Aisc && codeEditionData.ConcreteEdition switch
			{
				ConcreteCodeEdition.Aci_318_14 => false,
				ConcreteCodeEdition.Aci_318_19 => false,
				ConcreteCodeEdition.Aci_318_25 => true,
			};
	}
}
