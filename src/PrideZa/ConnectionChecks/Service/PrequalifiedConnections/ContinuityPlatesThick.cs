/*
 * Minimum check comparing continuity plate thickness with a requirement, using the shared
 * continuity-plates item specification.
 */
using CI.Common.UnitConverters;
using PrideZa.ConnectionChecks.Service.PrequalifiedConnections.Models.LimitCheck;

namespace PrideZa.ConnectionChecks.Service.PrequalifiedConnections
{
	class ContinuityPlatesThick : PrequalifiedConnectionLimitCheckMin
	{
		/// <summary>
		/// ItemName is not passed: the value fills slot zero and the requirement slot one, so the
		/// message does not name the column.
		/// </summary>
		public override string Description => string.Format(ConModeler.Properties.Resources.ContinuityPlatesAtColumnThick0ShallBeBeamFlangeThick1, GetValueStringWithUnit(), GetRequirementStringWithUnit());

		/// <inheritdoc/>
		public override string ItemNameSpecification => ConModeler.Properties.Resources.ContinuityPlates;

		/// <inheritdoc/>
		protected override StraightConverter Unit { get; } = new PLConverter();
	}
}
