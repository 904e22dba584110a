/*
 * Range check on a weld access hole parameter that formats two bounds and is flagged for group
 * merging.
 */
using PrideZa.ConnectionChecks.Service.PrequalifiedConnections.Models.LimitCheck;
using CI.Common.UnitConverters;

namespace PrideZa.ConnectionChecks.Service.PrequalifiedConnections
{
	class NotchParameterRange : PrequalifiedConnectionLimitCheckRange
	{
		/// <summary>
		/// The greater bound fills slot one and the lesser slot two; no measured value is passed.
		/// </summary>
		public override string Description => string.Format(ConModeler.Properties.Resources.Parameter0ShallBe1And2, ItemName, GetGreaterRequirementStringWithUnit(), GetLesserRequirementStringWithUnit());

		/// <inheritdoc/>
		public override string ItemNameSpecification => ConModeler.Properties.Resources.WeldAccessHole;

		/// <summary>
		/// Always true for this class, as for its sibling notch checks.
		/// </summary>
		public override bool ShouldBeMergedIntoGroupCheck => true;

		/// <inheritdoc/>
		protected override StraightConverter Unit { get; } = new PLConverter();
	}
}
