/*
 * String-based check whose message demands continuity plates at the column, with ItemName as its
 * only format argument.
 */
using PrideZa.ConnectionChecks.Service.PrequalifiedConnections.Models.LimitCheck;

namespace PrideZa.ConnectionChecks.Service.PrequalifiedConnections
{
	class ContinuityPlatesShallBeProvided : PrequalifiedConnectionLimitCheckString
	{
		public override string Description => string.Format(ConModeler.Properties.Resources.ContinuityPlatesShallBeProvidedAtTheColumn0, ItemName);

		/// <inheritdoc/>
		public override string ItemNameSpecification => ConModeler.Properties.Resources.ContinuityPlates;
	}
}
