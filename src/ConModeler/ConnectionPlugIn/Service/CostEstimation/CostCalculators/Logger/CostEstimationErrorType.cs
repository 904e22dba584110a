/*
 * Four error categories that a logged cost estimation problem can fall into.
 */
namespace ConModeler.ConnectionPlugIn.Service.CostEstimation.CostCalculators.Logger
{
	public enum CostEstimationErrorType
	{
		Object,
		Material,
		Geometry,
		UnitCost
	}
}
