/*
 * String-based check whose message limits doubler plates to at most one on each side of the column
 * web, with ItemName as the only argument.
 */
using PrideZa.ConnectionChecks.Service.PrequalifiedConnections.Models.LimitCheck;

namespace PrideZa.ConnectionChecks.Service.PrequalifiedConnections
{
	class DoublerPlatesShallBeMax1FromEeachWebSide : PrequalifiedConnectionLimitCheckString
	{
		public override string Description => string.Format(ConModeler.Properties.Resources.DoublerPlatesCountShallBeMaximalOneFromEachSideOfColumn0Web, ItemName);

		/// <inheritdoc/>
		public override string ItemNameSpecification => ConModeler.Properties.Resources.DoublerPlates;
	}
}
