/*
 * Lower-bound check on a weld access hole parameter, flagged for group merging like the other
 * notch checks.
 */
using CI.Common.UnitConverters;
using PrideZa.ConnectionChecks.Service.PrequalifiedConnections.Models.LimitCheck;

namespace PrideZa.ConnectionChecks.Service.PrequalifiedConnections
{
	class NotchParameterMin : PrequalifiedConnectionLimitCheckMin
	{
		/// <summary>
		/// Two arguments only, item then requirement; the actual value is not shown.
		/// </summary>
		public override string Description => string.Format(ConModeler.Properties.Resources.Parameter0ShallBeBiggerThan1, ItemName, GetRequirementStringWithUnit());

		/// <inheritdoc/>
		public override string ItemNameSpecification => ConModeler.Properties.Resources.WeldAccessHole;

		/// <summary>
		/// Constant true, matching the equal, max and range notch checks.
		/// </summary>
		public override bool ShouldBeMergedIntoGroupCheck => true;

		/// <inheritdoc/>
		protected override StraightConverter Unit { get; } = new PLConverter();
	}
}
