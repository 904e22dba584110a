/*
 * Defines the prequalified-connection checks as small subclasses of shared base checks: input
 * checks, maximum, minimum, equality and range limit checks, and string (pass/fail) checks. Each
 * subclass supplies only what differs: a localized Description built with string.Format from a
 * resource template, an ItemNameSpecification label, and, for numeric checks, the
 * StraightConverter used for its values. The placeholders in each template are filled from
 * ItemName and from the base-class helpers GetValueStringWithUnit, GetRequirementStringWithUnit,
 * GetGreaterRequirementStringWithUnit and GetLesserRequirementStringWithUnit. Checks that set
 * ShouldBeMergedIntoGroupCheck to true share a protected-zone label, and
 * AllChecksMergedIntoGroupCheckAreOK is a separate check whose Value is always Fulfilled.
 */
using CI.Common.UnitConverters;
using ConModeler.ErrorsAndWarnings;
using ConModeler.Properties;
using ConModeler;
using PrideZa.ConnectionChecks.Service.PrequalifiedConnections.Models.LimitCheck;

namespace PrideZa.ConnectionChecks.Service.PrequalifiedConnections
{
	/// <summary>
	/// Input check whose only override is its message, which names the offending item through
	/// ItemName; the pass or fail logic comes from the base class.
	/// </summary>
	internal class IncorrectFinPlateToBeamWebWeldsType : PrequalifiedConnectionInputCheck
	{
		public override string Description => string.Format(Resources._0WeldsToTheBeamWebShallBeOneSidedContinuousFilletWelds, ItemName);

	}

	/// <summary>
	/// Same shape as the weld-type input check above; only the resource template differs, so the
	/// two can be told apart only by their Description text.
	/// </summary>
	internal class IncorrectFinPlateToBeamWebWeldsOrder : PrequalifiedConnectionInputCheck
	{
		public override string Description => string.Format(Resources._0WeldsToTheBeamWebShallBeOneAfterOther, ItemName);
	}

	/// <summary>
	/// Input check for weld offsets; the message fills a single placeholder with ItemName.
	/// </summary>
	internal class IncorrectWeldOffsetForParameterEAtFinPlate : PrequalifiedConnectionInputCheck
	{
		public override string Description => string.Format(Resources._0HasAnIncorrectOffsetOnlyOneOffsetShallBeNonZero, ItemName);

	}

	/// <summary>
	/// Maximum-limit check on beam weight; the requirement is formatted through the weight
	/// converter below, not a length converter.
	/// </summary>
	internal class WeightOfBeam : PrequalifiedConnectionLimitCheckMax
	{
		/// <summary>
		/// Placeholder {0} receives ItemName and {1} the requirement with its unit; the measured
		/// value is not part of this message.
		/// </summary>
		public override string Description => string.Format(Resources.WeightOf0ShallBe1, ItemName, GetRequirementStringWithUnit());

		/// <summary>
		/// Lowercased with the current culture's ToLower, so the label can appear mid-sentence.
		/// </summary>
		public override string ItemNameSpecification => Resources.Weight.ToLower();

		/// <summary>
		/// Get-only auto-property with an initializer, so each check instance creates its own
		/// converter once at construction and every read returns that same object.
		/// </summary>
		protected override StraightConverter Unit { get; } = new CI.Common.UnitConverters.UnitWeightConverter();
	}

	/// <summary>
	/// Maximum-limit check on beam depth; like the other plate and section dimensions in this file,
	/// it uses PLConverter.
	/// </summary>
	internal class DepthOfBeam : PrequalifiedConnectionLimitCheckMax
	{
		public override string Description => string.Format(Resources.DepthOf0ShallBe1, ItemName, GetRequirementStringWithUnit());

		public override string ItemNameSpecification => Resources.Cmd_Depth.ToLower();

		protected override StraightConverter Unit { get; } = new CI.Common.UnitConverters.PLConverter();
	}

	/// <summary>
	/// Maximum limit on flange thickness, formatted through the same converter as the depth check.
	/// </summary>
	internal class FlangeThickness : PrequalifiedConnectionLimitCheckMax
	{
		public override string Description => string.Format(Resources.FlangeThicknessOf0ShallBe1, ItemName, GetRequirementStringWithUnit());

		public override string ItemNameSpecification => Resources.FlangeThickness.ToLower();

		protected override StraightConverter Unit { get; } = new CI.Common.UnitConverters.PLConverter();
	}

	/// <summary>
	/// The two slenderness ratio checks use CoeffConverter instead of a length converter, because
	/// the value they check is a ratio.
	/// </summary>
	internal class FlangeWidthToThicknessRatio : PrequalifiedConnectionLimitCheckMax
	{
		public override string Description => string.Format(Resources._0FlangeSlendernessShallBe1, ItemName, GetRequirementStringWithUnit());

		public override string ItemNameSpecification => Resources.FlangeSlenderness.ToLower();

		protected override StraightConverter Unit { get; } = new CI.Common.UnitConverters.CoeffConverter();
	}

	/// <summary>
	/// Mirrors FlangeWidthToThicknessRatio for the web; only the template and the label differ.
	/// </summary>
	internal class WebWidthToThicknessRatio : PrequalifiedConnectionLimitCheckMax
	{
		public override string Description => string.Format(Resources._0WebSlendernessShallBe1, ItemName, GetRequirementStringWithUnit());

		public override string ItemNameSpecification => Resources.WebSlenderness.ToLower();

		protected override StraightConverter Unit { get; } = new CI.Common.UnitConverters.CoeffConverter();
	}

	/// <summary>
	/// String checks carry no converter; their Description holds only ItemName, and their value and
	/// requirement come from the base class unless overridden, as in BfpPlatesShallBeIdentical.
	/// </summary>
	internal class WeldTypeButt : PrequalifiedConnectionLimitCheckString
	{
		public override string Description => string.Format(Resources.Weld0ShallBeCJP, ItemName);

		public override string ItemNameSpecification => Resources.WeldType.ToLower();
	}

	/// <summary>
	/// Same ItemNameSpecification as WeldTypeButt, so the two are told apart only by their message
	/// templates.
	/// </summary>
	internal class WeldTypeButtOrDoubleFillet : PrequalifiedConnectionLimitCheckString
	{
		public override string Description => string.Format(Resources.Weld0ShallBeCJPOrDoubleFillet, ItemName);

		public override string ItemNameSpecification => Resources.WeldType.ToLower();
	}

	internal class WeldTypeButtOrFilletContinuationPlates : PrequalifiedConnectionLimitCheckString
	{
		/// <summary>
		/// string.Format gets no arguments here, so the text is the same for every instance and
		/// does not say which weld failed.
		/// </summary>
		public override string Description => string.Format(Resources.ContinuationPlatesWeldsTowardsWebShallBeCJPOrFillet);

		public override string ItemNameSpecification => Resources.WeldType.ToLower();	
	}

	internal class WeldMissing : PrequalifiedConnectionLimitCheckString
	{
		/// <summary>
		/// Like the continuation-plate check, this message takes no ItemName, so every missing-weld
		/// result reads the same.
		/// </summary>
		public override string Description => string.Format(Resources.MissingWeldInPrequalificationConnection);

		public override string ItemNameSpecification => Resources.WeldType.ToLower();
	}

	internal class WeldMaterial : PrequalifiedConnectionLimitCheckString
	{
		/// <summary>
		/// The message names the weld through ItemName; the label is the lowercased weld-material
		/// caption.
		/// </summary>
		public override string Description => string.Format(Resources.MaterialOfWeld0IsNotCorrect, ItemName);

		public override string ItemNameSpecification => Resources.WeldMaterialCaption.ToLower();
	}

	/// <summary>
	/// Range check; the template has four placeholders, filled in this order: item name, measured
	/// value, the greater-requirement string, then the lesser-requirement string.
	/// </summary>
	internal class GeometryBeamFlangeRbsCutStartFromColumnFlangeA : PrequalifiedConnectionLimitCheckRange
	{
		/// <summary>
		/// The argument order must match the {0}..{3} slots in the resource template; swapping the
		/// two requirement helpers would print the bounds in the wrong places.
		/// </summary>
		public override string Description => string.Format(Resources._0Distance1FromColumnShallBe2And3, ItemName, GetValueStringWithUnit(), GetGreaterRequirementStringWithUnit(), GetLesserRequirementStringWithUnit());
		/// <summary>
		/// Not lowercased, unlike most labels in this file, so the resource text is used exactly as
		/// stored.
		/// </summary>
		public override string ItemNameSpecification => Resources.DistanceA;

		protected override StraightConverter Unit { get; } = new CI.Common.UnitConverters.PLConverter();
	}

	internal class GeometryBeamFlangeRbsCutOutLengthB : PrequalifiedConnectionLimitCheckRange
	{
		/// <summary>
		/// Same four-argument layout as the distance check above, so any template change must keep
		/// value in {1} and the bounds in {2} and {3}.
		/// </summary>
		public override string Description => string.Format(Resources._0Length1ShallBe2And3, ItemName, GetValueStringWithUnit(), GetGreaterRequirementStringWithUnit(), GetLesserRequirementStringWithUnit());
		public override string ItemNameSpecification => Resources.LengthB;

		protected override StraightConverter Unit { get; } = new CI.Common.UnitConverters.PLConverter();
	}

	internal class GeometryBeamFlangeRbsCutOutDepthC : PrequalifiedConnectionLimitCheckRange
	{
		/// <summary>
		/// Third range check on the flange cut; all three share PLConverter.
		/// </summary>
		public override string Description => string.Format(Resources._0DepthAtCenter1ShallBe2And3, ItemName, GetValueStringWithUnit(), GetGreaterRequirementStringWithUnit(), GetLesserRequirementStringWithUnit());
		public override string ItemNameSpecification => Resources.DepthC;

		protected override StraightConverter Unit { get; } = new CI.Common.UnitConverters.PLConverter();
	}

	/// <summary>
	/// Minimum-limit check on fin plate thickness.
	/// </summary>
	internal class BeamFinPlateThick : PrequalifiedConnectionLimitCheckMin
	{
		/// <summary>
		/// Here the measured value fills {0} and ItemName fills {1}, the reverse of most checks, so
		/// the template's placeholder order has to match this order.
		/// </summary>
		public override string Description => string.Format(Resources.FinPlateThick0OnBeam1ShallBe2, GetValueStringWithUnit(), ItemName, GetRequirementStringWithUnit());
		public override string ItemNameSpecification => Resources.FinPlate.ToLower();

		protected override StraightConverter Unit { get; } = new CI.Common.UnitConverters.PLConverter();
	}

	/// <summary>
	/// Protected-zone weld check; ShouldBeMergedIntoGroupCheck is true, and it shares
	/// ProtectedZoneWelds with the end-plate and fin-plate variants below.
	/// </summary>
	internal class ProtectedBeamWelds : PrequalifiedConnectionLimitCheckString
	{
		public override string Description => string.Format(Resources.DissipativeBeam0ShallBeWeldedOnlyToColumn, ItemName);
		public override string ItemNameSpecification => Resources.ProtectedZoneWelds;
		public override bool ShouldBeMergedIntoGroupCheck => true;
	}

	/// <summary>
	/// Same label and merge flag as ProtectedBeamWelds; only the wording of the allowed welding
	/// target differs.
	/// </summary>
	internal class ProtectedBeamBueepWelds : PrequalifiedConnectionLimitCheckString
	{
		public override string Description => string.Format(Resources.DissipativeBeam0ShallBeWeldedOnlyToEndPlate, ItemName);
		public override string ItemNameSpecification => Resources.ProtectedZoneWelds;
		public override bool ShouldBeMergedIntoGroupCheck => true;
	}

	internal class ProtectedBeamBseepWelds : PrequalifiedConnectionLimitCheckString
	{
		public override string Description => string.Format(Resources.DissipativeBeam0ShallBeWeldedOnlyToEndPlateAndItsStiffeners, ItemName);
		public override string ItemNameSpecification => Resources.ProtectedZoneWelds;
		public override bool ShouldBeMergedIntoGroupCheck => true;
	}

	/// <summary>
	/// Last of the four weld variants sharing ProtectedZoneWelds; they differ only in message text.
	/// </summary>
	internal class ProtectedBeamWufwWelds : PrequalifiedConnectionLimitCheckString
	{
		public override string Description => string.Format(Resources.DissipativeBeam0ShallBeWeldedOnlyToColumnAndFinPlate, ItemName);
		public override string ItemNameSpecification => Resources.ProtectedZoneWelds;
		public override bool ShouldBeMergedIntoGroupCheck => true;
	}

	/// <summary>
	/// Bolt variants use the ProtectedZoneBolts label and are also flagged for merging into the
	/// group check.
	/// </summary>
	internal class ProtectedBeamRbsBolts : PrequalifiedConnectionLimitCheckString
	{
		public override string Description => string.Format(Resources.DissipativeBeam0ShallBeBoltedOnlyToFinPlateAndThenWeldedToColumn, ItemName);
		public override string ItemNameSpecification => Resources.ProtectedZoneBolts;
		public override bool ShouldBeMergedIntoGroupCheck => true;
	}

	internal class ProtectedBeamBfpBolts : PrequalifiedConnectionLimitCheckString
	{
		public override string Description => string.Format(Resources.DissipativeBeam0ShallBeBoltedOnlyToFinPlatesAndThenWeldedToColumn, ItemName);
		public override string ItemNameSpecification => Resources.ProtectedZoneBolts;
		public override bool ShouldBeMergedIntoGroupCheck => true;
	}

	internal class ProtectedBeamDtBolts : PrequalifiedConnectionLimitCheckString
	{
		public override string Description => string.Format(Resources.DissipativeBeam0ShallBeBoltedOnlyToFinPlateAndCleatsAndThenConnectedToColumnFlange, ItemName);
		public override string ItemNameSpecification => Resources.ProtectedZoneBolts;
		public override bool ShouldBeMergedIntoGroupCheck => true;
	}

	/// <summary>
	/// Not flagged for merging; it overrides Value and Requirement so the result table shows a
	/// fixed statement instead of a measured value.
	/// </summary>
	internal class BfpPlatesShallBeIdentical : PrequalifiedConnectionLimitCheckString
	{
		public override string Description => string.Format(Resources.FinPlateOnTopAndBottomFlangeOnDissipativeBeam0ShallBeIdentical, ItemName);
		public override string ItemNameSpecification => Resources.IdenticalTopAndBottomPlates;
		/// <summary>
		/// Value follows IsRequirementFulfilled: when it is true the cell reads Fulfilled,
		/// otherwise Unfulfilled, while Requirement always reads IdenticalPlates.
		/// </summary>
		public override string Value => IsRequirementFulfilled ? Resources.Fulfilled : Resources.Unfulfilled;
		public override string Requirement => Resources.IdenticalPlates;
	}

	/// <summary>
	/// Merged bolt check used where the protected zone must carry no bolts at all.
	/// </summary>
	internal class ProtectedBeamNoBolts : PrequalifiedConnectionLimitCheckString
	{
		public override string Description => string.Format(Resources.DissipativeBeam0ShallNotBeBolted, ItemName);
		public override string ItemNameSpecification => Resources.ProtectedZoneBolts;
		public override bool ShouldBeMergedIntoGroupCheck => true;
	}

	/// <summary>
	/// Uses the same Value and Requirement pattern as BfpPlatesShallBeIdentical, with Requirement
	/// fixed to ConnectedToColumnFlange.
	/// </summary>
	internal class EndPlateToColumnFlange : PrequalifiedConnectionLimitCheckString
	{
		public override string Description => string.Format(Resources.TheEndPlateForDissipaticeBeam0ShallBeConnectedToTheFlangeOfTheColumn, ItemName);
		public override string ItemNameSpecification => Resources.EndPlate;
		public override string Value => IsRequirementFulfilled ? Resources.Fulfilled : Resources.Unfulfilled;
		public override string Requirement => Resources.ConnectedToColumnFlange;
	}

	/// <summary>
	/// Merged check for the outline of the protected zone; it shares the merge flag with the weld,
	/// bolt and opening checks.
	/// </summary>
	internal class ProtectedBeamOutline : PrequalifiedConnectionLimitCheckString
	{
		public override string Description => string.Format(Resources.DissipativeBeam0HasNotAllowedGeometryOutline, ItemName);
		public override string ItemNameSpecification => Resources.ProtectedZoneOutline;
		public override bool ShouldBeMergedIntoGroupCheck => true;
	}

	/// <summary>
	/// Check built with a caller-chosen label; its Value is always Fulfilled, and its Requirement
	/// text depends on that label.
	/// </summary>
	internal class AllChecksMergedIntoGroupCheckAreOK : PrequalifiedConnectionLimitCheckString
	{
		/// <summary>
		/// Stored once by the constructor and read by both ItemNameSpecification and Requirement.
		/// </summary>
		private readonly string itemNameSpecification;

		/// <summary>
		/// No null or empty check; the given string is used as the label unchanged.
		/// </summary>
		public AllChecksMergedIntoGroupCheckAreOK(string itemNameSpecification)
		{
			this.itemNameSpecification = itemNameSpecification;
		}

		public override string ItemNameSpecification => itemNameSpecification;
		public override bool ShouldBeMergedIntoGroupCheck => true;
		/// <summary>
		/// Constant, so this check never reports a failing value itself.
		/// </summary>
		public override string Value => Resources.Fulfilled;
		public override string Requirement
		{
			get 
			{
				// Ordinal, case-sensitive equality with the culture-lowercased ProtectedZone text.
				// For example, passing Resources.ProtectedZone.ToLower() gives
				// FreeFromOtherEquipment, while passing Resources.ProtectedZone unlowered, or any
				// other label, gives Geometry.
				return itemNameSpecification == Resources.ProtectedZone.ToLower() ? Resources.FreeFromOtherEquipment : Resources.Geometry;
			}
		}
	}

	/// <summary>
	/// Merged check for openings in the protected zone, labelled ProtectedZoneOpenings.
	/// </summary>
	internal class ProtectedBeamOpening : PrequalifiedConnectionLimitCheckString
	{
		public override string Description => string.Format(Resources.DissipativeBeam0HasNotAllowedOpeningInTheGeometry, ItemName);
		public override string ItemNameSpecification => Resources.ProtectedZoneOpenings;
		public override bool ShouldBeMergedIntoGroupCheck => true;
	}

	/// <summary>
	/// Range variant of DepthOfBeam with the same lowercased label; the base class decides whether
	/// one or both bounds apply.
	/// </summary>
	internal class DepthOfBeamRange : PrequalifiedConnectionLimitCheckRange
	{
		/// <summary>
		/// Unlike the flange cut-out range checks, this template leaves out the measured value: {0}
		/// is the item, {1} the greater bound and {2} the lesser bound.
		/// </summary>
		public override string Description => string.Format(Resources.DepthOf0ShallBe1And2, ItemName, GetGreaterRequirementStringWithUnit(), GetLesserRequirementStringWithUnit());
		public override string ItemNameSpecification => Resources.Cmd_Depth.ToLower();

		protected override StraightConverter Unit { get; } = new CI.Common.UnitConverters.PLConverter();
	}

	internal class FlangeThicknessRange : PrequalifiedConnectionLimitCheckRange
	{
		/// <summary>
		/// Same three-slot layout as DepthOfBeamRange, applied to flange thickness.
		/// </summary>
		public override string Description => string.Format(Resources.FlangeThicknessOf0ShallBe1And2, ItemName, GetGreaterRequirementStringWithUnit(), GetLesserRequirementStringWithUnit());
		public override string ItemNameSpecification => Resources.FlangeThickness.ToLower();

		protected override StraightConverter Unit { get; } = new CI.Common.UnitConverters.PLConverter();
	}

	internal class FlangeWidthRange : PrequalifiedConnectionLimitCheckRange
	{
		/// <summary>
		/// Shares WidthCaption with EndPlateWidthMin and EndPlateWidthRange, so width results can
		/// be told apart only by check type and message.
		/// </summary>
		public override string Description => string.Format(Resources.WidthOf0ShallBe1And2, ItemName, GetGreaterRequirementStringWithUnit(), GetLesserRequirementStringWithUnit());
		public override string ItemNameSpecification => Resources.WidthCaption.ToLower();

		protected override StraightConverter Unit { get; } = new CI.Common.UnitConverters.PLConverter();
	}

	internal class EndPlateThicknessRange : PrequalifiedConnectionLimitCheckRange
	{
		/// <summary>
		/// Range on end-plate thickness; its label matches StiffenerThickness.
		/// </summary>
		public override string Description => string.Format(Resources.ThicknessOf0ShallBe1And2, ItemName, GetGreaterRequirementStringWithUnit(), GetLesserRequirementStringWithUnit());
		public override string ItemNameSpecification => Resources.ThicknessCaption.ToLower();

		protected override StraightConverter Unit { get; } = new CI.Common.UnitConverters.PLConverter();
	}

	/// <summary>
	/// Minimum-only width check; the template has one requirement slot, unlike the range version
	/// below, which has two.
	/// </summary>
	internal class EndPlateWidthMin : PrequalifiedConnectionLimitCheckMin
	{
		public override string Description => string.Format(Resources.WidthOf0ShallBe1, ItemName, GetRequirementStringWithUnit());
		public override string ItemNameSpecification => Resources.WidthCaption.ToLower();

		protected override StraightConverter Unit { get; } = new CI.Common.UnitConverters.PLConverter();
	}

	/// <summary>
	/// Same message template and label as FlangeWidthRange; only the class name and its use
	/// separate them.
	/// </summary>
	internal class EndPlateWidthRange : PrequalifiedConnectionLimitCheckRange
	{
		public override string Description => string.Format(Resources.WidthOf0ShallBe1And2, ItemName, GetGreaterRequirementStringWithUnit(), GetLesserRequirementStringWithUnit());
		public override string ItemNameSpecification => Resources.WidthCaption.ToLower();

		protected override StraightConverter Unit { get; } = new CI.Common.UnitConverters.PLConverter();
	}

	/// <summary>
	/// Equality check; the requirement string fills {1} and is formatted through PLConverter.
	/// </summary>
	internal class StiffenerHeight : PrequalifiedConnectionLimitCheckEqual
	{
		public override string Description => string.Format(Resources.HeightOf0Shall1, ItemName, GetRequirementStringWithUnit());
		public override string ItemNameSpecification => Resources.HeightCaption.ToLower();

		protected override StraightConverter Unit { get; } = new CI.Common.UnitConverters.PLConverter();
	}

	internal class StiffenerLength : PrequalifiedConnectionLimitCheckMin
	{
		/// <summary>
		/// Minimum length for a stiffener, with the label lowercased from Resources.Length.
		/// </summary>
		public override string Description => string.Format(Resources.LengthOf0ShallBe1, ItemName, GetRequirementStringWithUnit());
		public override string ItemNameSpecification => Resources.Length.ToLower();

		protected override StraightConverter Unit { get; } = new CI.Common.UnitConverters.PLConverter();
	}

	internal class StiffenerLandings : PrequalifiedConnectionLimitCheckMin
	{
		/// <summary>
		/// Landings label is used as stored, without ToLower.
		/// </summary>
		public override string Description => string.Format(Resources.LandingsOf0ShallBe1, ItemName, GetRequirementStringWithUnit());
		public override string ItemNameSpecification => Resources.Landings;

		protected override StraightConverter Unit { get; } = new CI.Common.UnitConverters.PLConverter();
	}

	internal class StiffenerThickness : PrequalifiedConnectionLimitCheckMin
	{
		/// <summary>
		/// The template starts with the item name, so ItemName fills {0} and the minimum thickness
		/// fills {1}.
		/// </summary>
		public override string Description => string.Format(Resources._0ThicknessShallBe1, ItemName, GetRequirementStringWithUnit());
		public override string ItemNameSpecification => Resources.ThicknessCaption.ToLower();

		protected override StraightConverter Unit { get; } = new CI.Common.UnitConverters.PLConverter();
	}

	/// <summary>
	/// The three checks that require a single bolt grid share the BoltGridDetailing label, as does
	/// BeamToColumnDoubleTee.
	/// </summary>
	internal class EndPlateBoltGridShallBeOnly1 : PrequalifiedConnectionLimitCheckString
	{
		public override string Description => string.Format(Resources.EndPlate0ShallBeConnectedToColumnFlangeByOneBoltGridForDetailingCheck, ItemName);
		public override string ItemNameSpecification => Resources.BoltGridDetailing;
	}

	internal class FinPlateBoltGridShallBeOnly1 : PrequalifiedConnectionLimitCheckString
	{
		public override string Description => string.Format(Resources.FinPlate0ShallBeConnectedToBeamByOneBoltGridForDetailingCheck, ItemName);
		public override string ItemNameSpecification => Resources.BoltGridDetailing;
	}

	internal class CleatTBoltGridShallBeOnly1 : PrequalifiedConnectionLimitCheckString
	{
		public override string Description => string.Format(Resources.Plate0OfCleatShapeTShallBeConnectedToBeamByOneBoltGridForDetailingCheck, ItemName);
		public override string ItemNameSpecification => Resources.BoltGridDetailing;
	}

	/// <summary>
	/// Uses the bolt-grid label even though its message concerns the two T-shaped cleats at the
	/// column.
	/// </summary>
	internal class BeamToColumnDoubleTee : PrequalifiedConnectionLimitCheckString
	{
		public override string Description => string.Format(Resources.DissipativeBeam0ShallBeConnectedToColumnByTwoTShapeCleats, ItemName);
		public override string ItemNameSpecification => Resources.BoltGridDetailing;
	}

	/// <summary>
	/// Bolt-grade checks share the BoltGridGrade label; the permitted grades are fixed in the
	/// resource text, not in code.
	/// </summary>
	internal class FinPlateBoltGridShallBeAccToChapter754 : PrequalifiedConnectionLimitCheckString
	{
		public override string Description => string.Format(Resources.FinPlate0ShallBeConnectedToBeamBySameBoltGradeA490A490MOrF2280, ItemName);
		public override string ItemNameSpecification => Resources.BoltGridGrade;
	}

	/// <summary>
	/// Same pattern as the fin-plate grade check, with its own resource listing the permitted
	/// grades.
	/// </summary>
	internal class CleatPlateBoltGridShallBeAccToChapter1354 : PrequalifiedConnectionLimitCheckString
	{
		public override string Description => string.Format(Resources.CleatPlate0ShallBeConnectedToBeamBySameBoltGradeA325A490A490MOrA325M, ItemName);
		public override string ItemNameSpecification => Resources.BoltGridGrade;
	}

	/// <summary>
	/// Shares BoltsDetailing with the hole, thread, symmetry and bolt-count checks below, which
	/// differ only in message.
	/// </summary>
	internal class FinPlateBoltShallNotBeSlottedHole : PrequalifiedConnectionLimitCheckString
	{
		public override string Description => string.Format(Resources.FinPlate0BoltGridShallHaveStandardHoles, ItemName);
		public override string ItemNameSpecification => Resources.BoltsDetailing;
	}

	/// <summary>
	/// Permits short-slotted holes where FinPlateBoltShallNotBeSlottedHole permits only standard
	/// holes; the wording comes entirely from the resource.
	/// </summary>
	internal class FinPlateBoltShallBeOnlyShortSlotted : PrequalifiedConnectionLimitCheckString
	{
		public override string Description => string.Format(Resources.FinPlate0HolesShallBeStandardOrShortSlottedSlottedParallelToBeamAxis, ItemName);
		public override string ItemNameSpecification => Resources.BoltsDetailing;
	}

	internal class FinPlateBoltsThreadShallNotBeShearPlane : PrequalifiedConnectionLimitCheckString
	{
		public override string Description => string.Format(Resources.FinPlate0BoltsThreadShallBeExcludedFromTheShearPlane, ItemName);
		public override string ItemNameSpecification => Resources.BoltsDetailing;
	}

	/// <summary>
	/// Symmetry and bolt-count rules are stated only in the message text; this class adds no logic
	/// of its own.
	/// </summary>
	internal class FinPlateBoltGridShallBeSymmetricallyAroundBeamAxis : PrequalifiedConnectionLimitCheckString
	{
		public override string Description => string.Format(Resources.FinPlate0BoltGridShallBeArrangedSymmetricallyAroundBeamAxisIn2BoltPerRow, ItemName);
		public override string ItemNameSpecification => Resources.BoltsDetailing;
	}

	internal class CleatBoltGridShallBeSymmetricallyAroundBeamAxis : PrequalifiedConnectionLimitCheckString
	{
		public override string Description => string.Format(Resources.CleatPlate0BoltGridShallBeArrangedSymmetricallyAroundBeamAxisIn2BoltPerRow, ItemName);
		public override string ItemNameSpecification => Resources.BoltsDetailing;
	}

	internal class CleatBoltGridShallBeSymmetricallyAroundBeamAndColumnAxis : PrequalifiedConnectionLimitCheckString
	{
		public override string Description => string.Format(Resources.CleatPlate0BoltGridShallBeArrangedSymmetricallyAroundBeamFlangeAxisAndColumnAxisIn2HorizontalRows, ItemName);
		public override string ItemNameSpecification => Resources.BoltsDetailing;
	}

	/// <summary>
	/// Bolt-count check; the allowed counts appear only in the resource text.
	/// </summary>
	internal class CleatBoltCountShallBe2or4 : PrequalifiedConnectionLimitCheckString
	{
		public override string Description => string.Format(Resources.NumberOfCleatPlate0BoltsInHorizontalRowShallBe2Or4, ItemName);
		public override string ItemNameSpecification => Resources.BoltsDetailing;
	}

	/// <summary>
	/// Maximum-limit check on a ratio, so it uses CoeffConverter; as in BeamFinPlateThick, the
	/// value fills {0} and ItemName fills {1}.
	/// </summary>
	internal class DoubleTeeBoltRatioGtbTflMax : PrequalifiedConnectionLimitCheckMax
	{
		public override string Description => string.Format(Resources.BoltsDistanceRatioGtbBetweenTwoRowsOnStubColumnFlangeAndStubFlangeThick0For1ShallBe2, GetValueStringWithUnit(), ItemName, GetRequirementStringWithUnit());
		public override string ItemNameSpecification => Resources.BoltsDetailing;

		protected override StraightConverter Unit { get; } = new CI.Common.UnitConverters.CoeffConverter();
	}

	/// <summary>
	/// The only check in this file that uses GLConverter; the other length-type checks here use
	/// PLConverter.
	/// </summary>
	internal class BfpBoltsGroupMaxLength : PrequalifiedConnectionLimitCheckMax
	{
		/// <summary>
		/// The value fills {0}, the item name {1} and the maximum {2}, matching the template's word
		/// order.
		/// </summary>
		public override string Description => string.Format(Resources.BoltGroupLength0In1ShallBe2, GetValueStringWithUnit(), ItemName, GetRequirementStringWithUnit());
		public override string ItemNameSpecification => Resources.BoltGroupLength;

		protected override StraightConverter Unit { get; } = new CI.Common.UnitConverters.GLConverter();
	}
}
