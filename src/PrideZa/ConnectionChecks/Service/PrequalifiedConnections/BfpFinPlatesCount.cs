/*
 * Input check whose only override builds its message by formatting ItemName, the sole argument,
 * into the resource text.
 */
using PrideZa.ConnectionChecks.Service.PrequalifiedConnections.Models.LimitCheck;

namespace PrideZa.ConnectionChecks.Service.PrequalifiedConnections
{
	class BfpFinPlatesCount : PrequalifiedConnectionInputCheck
	{
		public override string Description => string.Format(ConModeler.Properties.Resources.Beam0ShallHaveThreeFinPlatesForBFPType, ItemName);
	}
}
