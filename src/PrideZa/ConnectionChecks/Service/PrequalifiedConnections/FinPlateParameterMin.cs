/*
 * Minimum check on a fin plate parameter that formats ItemName, the measured value and one
 * requirement string, with the fin-plate-details item specification.
 */
using CI.Common.UnitConverters;
using PrideZa.ConnectionChecks.Service.PrequalifiedConnections.Models.LimitCheck;

namespace PrideZa.ConnectionChecks.Service.PrequalifiedConnections
{
	class FinPlateParameterMin : PrequalifiedConnectionLimitCheckMin
	{
		/// <summary>
		/// Arguments fill slots zero to two as item, value and requirement.
		/// </summary>
		public override string Description => string.Format(
			ConModeler.Properties.Resources._0ParameterWithValue1ShallBe2, 
			ItemName, 
			GetValueStringWithUnit(), 
			GetRequirementStringWithUnit());

		/// <inheritdoc/>
		public override string ItemNameSpecification => ConModeler.Properties.Resources.FinPlateDetails;

		/// <inheritdoc/>
		protected override StraightConverter Unit { get; } = new PLConverter();
	}
}
