/*
 * Equality check on the bolt grid's bolt count, paired with a coefficient-type unit converter and
 * a shared bolt-grid-count item specification.
 */
using CI.Common.UnitConverters;
using PrideZa.ConnectionChecks.Service.PrequalifiedConnections.Models.BoltType;
using PrideZa.ConnectionChecks.Service.PrequalifiedConnections.Models.LimitCheck;

namespace PrideZa.ConnectionChecks.Service.PrequalifiedConnections
{
	class BoltGridBeep4ECount : PrequalifiedConnectionLimitCheckEqual
	{
		/// <summary>
		/// ItemName fills slot zero and the formatted requirement fills slot one; the measured
		/// value is never passed, so the text states only the required count.
		/// </summary>
		public override string Description => string.Format(ConModeler.Properties.Resources._0BoltGridBoltsCountShallEqualTo1FourBoltsAroundTopFlangeAndFourBoltsAroundBottomFlange, ItemName, GetRequirementStringWithUnit());

		/// <inheritdoc/>
		public override string ItemNameSpecification => ConModeler.Properties.Resources.BoltGridCount;

		/// <summary>
		/// Unit converter
		/// </summary>
		protected override StraightConverter Unit { get; } = new CoeffConverter();
	}
}
