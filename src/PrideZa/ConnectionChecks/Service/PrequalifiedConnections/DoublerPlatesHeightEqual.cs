/*
 * Equality check on doubler plate height that reports under the shared doubler-plates item
 * specification.
 */
using PrideZa.ConnectionChecks.Service.PrequalifiedConnections.Models.LimitCheck;
using CI.Common.UnitConverters;

namespace PrideZa.ConnectionChecks.Service.PrequalifiedConnections
{
	class DoublerPlatesHeightEqual : PrequalifiedConnectionLimitCheckEqual
	{
		/// <summary>
		/// Only the requirement is formatted in; neither ItemName nor the measured height appears
		/// in the message.
		/// </summary>
		public override string Description => string.Format(ConModeler.Properties.Resources.DoublerPlatesHeightShallBe0, GetRequirementStringWithUnit());

		/// <inheritdoc/>
		public override string ItemNameSpecification => ConModeler.Properties.Resources.DoublerPlates;

		/// <inheritdoc/>
		protected override StraightConverter Unit { get; } = new PLConverter();
	}
}
