/*
 * Four part kinds that the cost logger uses to tag each error.
 */
namespace ConModeler.ConnectionPlugIn.Service.CostEstimation.CostCalculators
{
	public enum CostEstimationPart
	{
		Plate,
		Bolt,
		Weld,
		BoltHole
	}
}
