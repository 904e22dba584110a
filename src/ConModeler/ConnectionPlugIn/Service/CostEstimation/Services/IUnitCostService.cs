/*
 * Looks up a unit cost per element, as a double, for butt and fillet welds, connectors and steel
 * plates.
 */
using SyneLin.Connections.Model;

namespace ConModeler.ConnectionPlugIn.Service.CostEstimation.Services
{
	public interface IUnitCostService
	{
		double GetButtWeldUnitCost(IWeld weld);

		double GetConnectorUnitCost(IConnector connector);

		double GetFilletWeldUnitCost(IWeld weld);

		double GetSteelUnitCost(IPlate plate);
	}
}
