/*
 * Minimum check on doubler plate thickness that formats the value and the requirement into the
 * message without the item name.
 */
using CI.Common.UnitConverters;
using PrideZa.ConnectionChecks.Service.PrequalifiedConnections.Models.LimitCheck;

namespace PrideZa.ConnectionChecks.Service.PrequalifiedConnections
{
	class DoublerPlatesThick : PrequalifiedConnectionLimitCheckMin
	{
		/// <summary>
		/// Two arguments: the value fills slot zero and the requirement slot one.
		/// </summary>
		public override string Description => string.Format(ConModeler.Properties.Resources.DoublerPlatesAtColumnThick0ShallBe1, GetValueStringWithUnit(), GetRequirementStringWithUnit());

		/// <inheritdoc/>
		public override string ItemNameSpecification => ConModeler.Properties.Resources.DoublerPlates;

		/// <inheritdoc/>
		protected override StraightConverter Unit { get; } = new PLConverter();
	}
}
