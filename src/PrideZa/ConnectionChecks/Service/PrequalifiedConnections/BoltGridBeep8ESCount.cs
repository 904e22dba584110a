/*
 * Equality check on the bolt count of a larger bolt grid; apart from its message resource it
 * matches the four-bolt variant override for override.
 */
using CI.Common.UnitConverters;
using PrideZa.ConnectionChecks.Service.PrequalifiedConnections.Models.BoltType;
using PrideZa.ConnectionChecks.Service.PrequalifiedConnections.Models.LimitCheck;

namespace PrideZa.ConnectionChecks.Service.PrequalifiedConnections
{
	class BoltGridBeep8ESCount : PrequalifiedConnectionLimitCheckEqual
	{
		/// <summary>
		/// Two arguments only: ItemName goes to slot zero and the requirement string to slot one,
		/// so the actual count does not appear in the message.
		/// </summary>
		public override string Description => string.Format(ConModeler.Properties.Resources._0BoltGridBoltsCountShallEqualTo1EightBoltsAroundTopFlangeAndEightBoltsAroundBottomFlange, ItemName, GetRequirementStringWithUnit());

		/// <inheritdoc/>
		public override string ItemNameSpecification => ConModeler.Properties.Resources.BoltGridCount;

		/// <summary>
		/// Unit converter
		/// </summary>
		protected override StraightConverter Unit { get; } = new CoeffConverter();
	}
}
