/*
 * Four checks on the end plate bolt grid's vertical distances. Two use the
 * distance-from-flange-edge messages and two use the outer-bolt pitch messages. Each pair has a
 * range check, which formats a greater and a lesser bound, and a min check with one bound. The
 * range checks read their item specification from the bolt-grid resources and the min checks from
 * the detailing-geometry resources. Every class creates its own converter of the same type through
 * the Unit override.
 */
using CI.Common.UnitConverters;
using PrideZa.ConnectionChecks.Service.PrequalifiedConnections.Models.BoltType;
using PrideZa.ConnectionChecks.Service.PrequalifiedConnections.Models.LimitCheck;

namespace PrideZa.ConnectionChecks.Service.PrequalifiedConnections
{
	class BoltGridBeepVerticalRangeInnerBolts_Table : PrequalifiedConnectionLimitCheckRange
	{
		/// <summary>
		/// Argument order matters: ItemName, value, greater bound, lesser bound fill slots zero to
		/// three of the resource text.
		/// </summary>
		public override string Description => string.Format(ConModeler.Properties.Resources.EndPlate0BoltGridVerticalDistanceFromFlangeEdge1ShallBe2And3, ItemName, GetValueStringWithUnit(), GetGreaterRequirementStringWithUnit(), GetLesserRequirementStringWithUnit());

		public override string ItemNameSpecification => ConModeler.Properties.Resources.BoltGridVerticalEdgeDistancePfiPfo;

		/// <inheritdoc/>
		protected override StraightConverter Unit { get; } = new PLConverter();
	}

	/// <summary>
	/// Single lower-bound check that uses the flange-edge distance message and the
	/// detailing-geometry item specification.
	/// </summary>
	class BoltGridBeepVerticalMinPitchInnerBolts_Geom : PrequalifiedConnectionLimitCheckMin
	{
		public override string Description => string.Format(ConModeler.Properties.Resources.EndPlate0BoltGridVerticalDistanceFromFlangeEdge1ShallBe2, ItemName, GetValueStringWithUnit(), GetRequirementStringWithUnit());

		public override string ItemNameSpecification => ConModeler.Properties.Resources.BoltDetailingGeometryVerticalEdgeDistancePfiPfo;

		/// <inheritdoc/>
		protected override StraightConverter Unit { get; } = new PLConverter();
	}

	/// <summary>
	/// Lower-bound check on the outer-bolt vertical distance, formatting the item, measured value
	/// and one requirement.
	/// </summary>
	class BoltGridBeepVerticalMinPitchOuterBolts_Geom : PrequalifiedConnectionLimitCheckMin
	{
		public override string Description => string.Format(ConModeler.Properties.Resources.EndPlate0BoltGridVerticalDistancePbOuterBolts1ShallBe2, ItemName, GetValueStringWithUnit(), GetRequirementStringWithUnit());

		public override string ItemNameSpecification => ConModeler.Properties.Resources.BoltDetailingGeometryVerticalEdgeDistancePb;

		/// <inheritdoc/>
		protected override StraightConverter Unit { get; } = new PLConverter();
	}

	/// <summary>
	/// Range check on the outer-bolt vertical distance; it formats the greater bound in slot two
	/// and the lesser in slot three, like the inner-bolt range check.
	/// </summary>
	class BoltGridBeepTableVerticalRangeOuterBolts : PrequalifiedConnectionLimitCheckRange
	{
		public override string Description => string.Format(ConModeler.Properties.Resources.EndPlate0BoltGridVerticalDistancePbOuterBolts1ShallBe2And3, ItemName, GetValueStringWithUnit(), GetGreaterRequirementStringWithUnit(), GetLesserRequirementStringWithUnit());

		public override string ItemNameSpecification => ConModeler.Properties.Resources.BoltGridVerticalDistancePb;

		/// <inheritdoc/>
		protected override StraightConverter Unit { get; } = new PLConverter();
	}
}
