/*
 * String-based check whose message requires continuity plates symmetrical about beam and column
 * axes, formatting ItemName alone.
 */
using PrideZa.ConnectionChecks.Service.PrequalifiedConnections.Models.LimitCheck;

namespace PrideZa.ConnectionChecks.Service.PrequalifiedConnections
{
	class ContinuityPlatesShallSymmetrical : PrequalifiedConnectionLimitCheckString
	{
		public override string Description => string.Format(ConModeler.Properties.Resources.ContinuityPlatesShallBeSymmetricalAroundBeamAndColumnAxis, ItemName);

		/// <inheritdoc/>
		public override string ItemNameSpecification => ConModeler.Properties.Resources.ContinuityPlates;
	}
}
