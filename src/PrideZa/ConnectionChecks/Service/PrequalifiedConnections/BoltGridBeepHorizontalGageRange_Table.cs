/*
 * Two checks on the end plate bolt grid's horizontal gage: a range check with separate greater and
 * lesser bounds, and a max check with one bound. Both format ItemName, the measured value and the
 * requirement strings into resource text. They take their item specifications from different
 * resource entries, and each creates its own converter of the same type.
 */
using CI.Common.UnitConverters;
using PrideZa.ConnectionChecks.Service.PrequalifiedConnections.Models.BoltType;
using PrideZa.ConnectionChecks.Service.PrequalifiedConnections.Models.LimitCheck;

namespace PrideZa.ConnectionChecks.Service.PrequalifiedConnections
{
	class BoltGridBeepHorizontalGageRange_Table : PrequalifiedConnectionLimitCheckRange
	{
		/// <summary>
		/// The greater bound is passed before the lesser one, so it fills slot two and the lesser
		/// fills slot three; swapping the two calls would reverse the bounds in the text.
		/// </summary>
		public override string Description => string.Format(ConModeler.Properties.Resources.EndPlate0BoltGridHorizontalGage1ShallBe2And3, ItemName, GetValueStringWithUnit(), GetGreaterRequirementStringWithUnit(), GetLesserRequirementStringWithUnit());

		public override string ItemNameSpecification => ConModeler.Properties.Resources.BoltGridHorizontalGage;

		/// <inheritdoc/>
		protected override StraightConverter Unit { get; } = new PLConverter();
	}

	/// <summary>
	/// Single-bound counterpart of the range check above; it formats one requirement string where
	/// the range check formats two.
	/// </summary>
	class BoltGridBeepHorizontalGageRange_Geometry : PrequalifiedConnectionLimitCheckMax
	{
		public override string Description => string.Format(ConModeler.Properties.Resources.EndPlate0BoltGridHorizontalGage1ShallBe2, ItemName, GetValueStringWithUnit(), GetRequirementStringWithUnit());

		/// <summary>
		/// A different resource entry from the range check's, so the two checks are reported under
		/// separate item specifications.
		/// </summary>
		public override string ItemNameSpecification => ConModeler.Properties.Resources.BoltsDetailingGeometryHorizontalGage;

		/// <inheritdoc/>
		protected override StraightConverter Unit { get; } = new PLConverter();
	}
}
