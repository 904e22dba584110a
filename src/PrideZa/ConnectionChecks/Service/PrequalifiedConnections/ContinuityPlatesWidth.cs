/*
 * Minimum check on continuity plate width that formats its message from a stiffener-width
 * resource.
 */
using CI.Common.UnitConverters;
using PrideZa.ConnectionChecks.Service.PrequalifiedConnections.Models.LimitCheck;

namespace PrideZa.ConnectionChecks.Service.PrequalifiedConnections
{
	class ContinuityPlatesWidth : PrequalifiedConnectionLimitCheckMin
	{
		/// <summary>
		/// Only two arguments are passed, value then requirement, so ItemName never reaches the
		/// message text.
		/// </summary>
		public override string Description => string.Format(ConModeler.Properties.Resources.StiffenerAtColumnWidth0ShallBe1, GetValueStringWithUnit(), GetRequirementStringWithUnit());

		/// <inheritdoc/>
		public override string ItemNameSpecification => ConModeler.Properties.Resources.ContinuityPlates;

		/// <inheritdoc/>
		protected override StraightConverter Unit { get; } = new PLConverter();

	}
}
