/*
 * Weighs welds, connectors and plates: bevel welds also need a plate thickness, connectors need a
 * grip length, and plate weight reports success as a bool with the weight in an out value.
 */
using SyneLin.Connections.Model;

namespace ConModeler.ConnectionPlugIn.Service.CostEstimation.Services
{
	public interface IElementWeightService
	{
		double CalculateBevelWeldWeight(IWeld weld, double plateTh);

		double CalculateConnectorWeight(IConnector connector, double gripLength);

		double CalculateFilletWeldWeight(IWeld weld);

		bool CalculateSteelPlateWeight(IPlate plate, out double weight);

		double CalculateDoubleBevelWeldWeight(IWeld weld, double plateTh);
	}
}
