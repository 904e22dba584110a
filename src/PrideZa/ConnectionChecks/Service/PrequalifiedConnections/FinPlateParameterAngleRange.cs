/*
 * Range check on a fin plate angle parameter. It formats ItemName, the value and both bounds into
 * the resource text. Its converter is an angle converter, where the other fin plate parameter
 * checks use the plate-type converter.
 */
using CI.Common.UnitConverters;
using PrideZa.ConnectionChecks.Service.PrequalifiedConnections.Models.LimitCheck;

namespace PrideZa.ConnectionChecks.Service.PrequalifiedConnections
{
	/// <summary>
	/// Fin plate angle range
	/// </summary>
	class FinPlateParameterAngleRange : PrequalifiedConnectionLimitCheckRange
	{
		/// <summary>
		/// ItemName, value, greater bound and lesser bound fill slots zero to three in that order.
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
		protected override StraightConverter Unit { get; } = new AngleConverter();
	}
}
