/*
 * Range check on the offset of the fin plate to beam web weld. It formats ItemName, the value and
 * both bounds, and reports under the weld-offset item specification.
 */
using CI.Common.UnitConverters;
using PrideZa.ConnectionChecks.Service.PrequalifiedConnections.Models.LimitCheck;

namespace PrideZa.ConnectionChecks.Service.PrequalifiedConnections
{
	class FinPlateToBeamWebWeldOffset : PrequalifiedConnectionLimitCheckRange
	{
		/// <summary>
		/// Four arguments: item, value, greater bound and lesser bound fill slots zero to three.
		/// </summary>
		public override string Description => string.Format(ConModeler.Properties.Resources._0OffsetWithValue1DeterminingParameterEShallBe2And3, ItemName, GetValueStringWithUnit(), GetGreaterRequirementStringWithUnit(), GetLesserRequirementStringWithUnit());

		/// <inheritdoc/>
		public override string ItemNameSpecification => ConModeler.Properties.Resources.WeldOffset;

		/// <inheritdoc/>
		protected override StraightConverter Unit { get; } = new PLConverter();
	}
}
