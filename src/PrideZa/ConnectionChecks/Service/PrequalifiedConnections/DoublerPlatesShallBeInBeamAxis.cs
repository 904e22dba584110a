/*
 * String-based check whose message requires the column web doubler plate to be symmetrical to the
 * beam axis, formatting ItemName only.
 */
using PrideZa.ConnectionChecks.Service.PrequalifiedConnections.Models.LimitCheck;

namespace PrideZa.ConnectionChecks.Service.PrequalifiedConnections
{
	class DoublerPlatesShallBeInBeamAxis : PrequalifiedConnectionLimitCheckString
	{
		public override string Description => string.Format(ConModeler.Properties.Resources.ColumnWebDoublerPlateShallBeSymetricalToBeam0Axis, ItemName);

		/// <inheritdoc/>
		public override string ItemNameSpecification => ConModeler.Properties.Resources.DoublerPlates;
	}
}
