/*
 * Equality check on a weld access hole parameter that is flagged for merging into a group check.
 */
using PrideZa.ConnectionChecks.Service.PrequalifiedConnections.Models.LimitCheck;
using CI.Common.UnitConverters;

namespace PrideZa.ConnectionChecks.Service.PrequalifiedConnections
{
	class NotchParameterEqual : PrequalifiedConnectionLimitCheckEqual
	{
		/// <summary>
		/// Only ItemName and the requirement are formatted in; the measured value is left out.
		/// </summary>
		public override string Description => string.Format(ConModeler.Properties.Resources.Parameter0ShallBe1, ItemName, GetRequirementStringWithUnit());

		/// <inheritdoc/>
		public override string ItemNameSpecification => ConModeler.Properties.Resources.WeldAccessHole;

		/// <summary>
		/// A constant true for every instance, unlike checks that keep the inherited value.
		/// </summary>
		public override bool ShouldBeMergedIntoGroupCheck => true;

		/// <inheritdoc/>
		protected override StraightConverter Unit { get; } = new PLConverter();
	}
}
