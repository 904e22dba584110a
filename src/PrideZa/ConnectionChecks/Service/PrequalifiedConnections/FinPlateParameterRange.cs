/*
 * Range check on a fin plate parameter that shares its message resource with the angle range check
 * but uses a plate-type converter.
 */
using CI.Common.UnitConverters;
using PrideZa.ConnectionChecks.Service.PrequalifiedConnections.Models.LimitCheck;

namespace PrideZa.ConnectionChecks.Service.PrequalifiedConnections
{
	class FinPlateParameterRange : PrequalifiedConnectionLimitCheckRange
	{
		/// <summary>
		/// The greater bound is formatted before the lesser, filling slots two and three
		/// respectively.
		/// </summary>
		public override string Description => string.Format(
			ConModeler.Properties.Resources._0ParameterWithValue1ShallBe2And3, 
			ItemName, 
			GetValueStringWithUnit(), 
			GetGreaterRequirementStringWithUnit(), 
			GetLesserRequirementStringWithUnit());

		/// <inheritdoc/>
		public override string ItemNameSpecification => ConModeler.Properties.Resources.FinPlateDetails;

		/// <inheritdoc/>
		protected override StraightConverter Unit { get; } = new PLConverter();
	}
}
