/*
 * Equality check on the fillet weld leg size whose equality tolerance must be given when it is
 * built.
 */
using CI.Common.UnitConverters;
using PrideZa.ConnectionChecks.Service.PrequalifiedConnections.Models.LimitCheck;

namespace PrideZa.ConnectionChecks.Service.PrequalifiedConnections
{
	class FinPlateToBeamWebWeldSize : PrequalifiedConnectionLimitCheckEqual
	{
		/// <inheritdoc/>
		protected override StraightConverter Unit { get; } = new PLConverter();

		/// <summary>
		/// This is the only constructor, so every instance receives a tolerance; the Unit
		/// initializer has already run when the body executes.
		/// </summary>
		public FinPlateToBeamWebWeldSize(double toleranceForEquality)
		{
			// The tolerance is stored in the inherited ToleranceForEquality, replacing whatever
			// value the base set.
			ToleranceForEquality = toleranceForEquality;
		}

		public override string Description => string.Format(ConModeler.Properties.Resources.LegSizeOfFilletWeld0Shall1, ItemName, GetRequirementStringWithUnit());

		/// <inheritdoc/>
		public override string ItemNameSpecification => ConModeler.Properties.Resources.WeldLegSize;
	}
}
