/*
 * Minimum check on continuity plate thickness. Its message puts the measured value before the
 * column name and the requirement, and it uses the shared continuity-plates item specification.
 */
using CI.Common.UnitConverters;
using PrideZa.ConnectionChecks.Service.PrequalifiedConnections.Models.LimitCheck;

namespace PrideZa.ConnectionChecks.Service.PrequalifiedConnections
{
	class ContinuityPlatesGeneralThick : PrequalifiedConnectionLimitCheckMin
	{
		/// <summary>
		/// The value fills slot zero, ItemName slot one and the requirement slot two; this order
		/// differs from checks that lead with ItemName and has to match the resource text.
		/// </summary>
		public override string Description => string.Format(ConModeler.Properties.Resources.ContinuityPlatesThickness0AtColumn1ShallBe2, GetValueStringWithUnit(), ItemName, GetRequirementStringWithUnit());

		/// <inheritdoc/>
		public override string ItemNameSpecification => ConModeler.Properties.Resources.ContinuityPlates;

		/// <inheritdoc/>
		protected override StraightConverter Unit { get; } = new PLConverter();
	}
}
