/*
 * Minimum check on doubler plate height that formats the measured value and the requirement but
 * not the item name.
 */
using CI.Common.UnitConverters;
using PrideZa.ConnectionChecks.Service.PrequalifiedConnections.Models.LimitCheck;

namespace PrideZa.ConnectionChecks.Service.PrequalifiedConnections
{
	class DoublerPlatesHeightMin : PrequalifiedConnectionLimitCheckMin
	{
		/// <summary>
		/// Slot zero takes the value and slot one the requirement; no ItemName argument is passed.
		/// </summary>
		public override string Description => string.Format(ConModeler.Properties.Resources.DoublerPlatesHeight0ShallBe1, GetValueStringWithUnit(), GetRequirementStringWithUnit());

		/// <inheritdoc/>
		public override string ItemNameSpecification => ConModeler.Properties.Resources.DoublerPlates;

		/// <inheritdoc/>
		protected override StraightConverter Unit { get; } = new PLConverter();
	}
}
