/*
 * String-based continuity plate check whose message requires the plates to lie in plane with the
 * beam flanges, formatting only ItemName.
 */
using PrideZa.ConnectionChecks.Service.PrequalifiedConnections.Models.LimitCheck;

namespace PrideZa.ConnectionChecks.Service.PrequalifiedConnections
{
	class ContinuityPlatesShallBeInPlaneWithBeamFlange : PrequalifiedConnectionLimitCheckString
	{
		public override string Description => string.Format(ConModeler.Properties.Resources.ContinuityPlatesShallBeInPlaneBeam0Flanges, ItemName);

		/// <inheritdoc/>
		public override string ItemNameSpecification => ConModeler.Properties.Resources.ContinuityPlates;
	}
}
