/*
 * Minimum check on the combined continuity plate width, built like the thickness check but with a
 * width message.
 */
using CI.Common.UnitConverters;
using PrideZa.ConnectionChecks.Service.PrequalifiedConnections.Models.LimitCheck;

namespace PrideZa.ConnectionChecks.Service.PrequalifiedConnections
{
	class ContinuityPlatesGeneralWidth : PrequalifiedConnectionLimitCheckMin
	{
		/// <summary>
		/// As in the thickness check, the value comes first, then ItemName, then the requirement;
		/// reordering these arguments would put them in the wrong slots.
		/// </summary>
		public override string Description => string.Format(ConModeler.Properties.Resources.ContinuityPlatesSummaryWidth0AtColumn1ShallBe2, GetValueStringWithUnit(), ItemName, GetRequirementStringWithUnit());

		/// <inheritdoc/>
		public override string ItemNameSpecification => ConModeler.Properties.Resources.ContinuityPlates;

		/// <inheritdoc/>
		protected override StraightConverter Unit { get; } = new PLConverter();
	}
}
