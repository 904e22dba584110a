/*
 * String-based limit check that overrides only its message, which names the item, and its
 * item-name specification, both taken from resources.
 */
using PrideZa.ConnectionChecks.Service.PrequalifiedConnections.Models.LimitCheck;

namespace PrideZa.ConnectionChecks.Service.PrequalifiedConnections
{
	class BfpPlateMaterial : PrequalifiedConnectionLimitCheckString
	{
		public override string Description => string.Format(ConModeler.Properties.Resources.FinPlate0ShallHaveMaterialA36OrA572Gr50, ItemName);

		/// <inheritdoc/>
		public override string ItemNameSpecification => ConModeler.Properties.Resources.PlateMaterialSpecification;
	}
}
