/*
 * String-based check whose message says the bolt grid around the beam web must be symmetrical,
 * with ItemName as its only format argument.
 */
using ConModeler.Properties;
using PrideZa.ConnectionChecks.Service.PrequalifiedConnections.Models.BoltType;
using PrideZa.ConnectionChecks.Service.PrequalifiedConnections.Models.LimitCheck;

namespace PrideZa.ConnectionChecks.Service.PrequalifiedConnections
{
	class BoltGridBeepXdirSymmetric : PrequalifiedConnectionLimitCheckString
	{
		/// <summary>
		/// Only ItemName is formatted in, so the text carries no value or requirement.
		/// </summary>
		public override string Description => string.Format(ConModeler.Properties.Resources.BoltGridAroundBeamWebShallBeSymmetrical, ItemName);

		/// <inheritdoc/>
		public override string ItemNameSpecification => ConModeler.Properties.Resources.BoltGridHorizontalSymmetry;
	}
}
