/*
 * Gathers per-element errors by part and type, and returns them as one string.
 */
namespace ConModeler.ConnectionPlugIn.Service.CostEstimation.CostCalculators.Logger
{
	public interface ICostEstimationLogger
	{
		void AppendError(int elementId, string elementName, CostEstimationPart costEstimationPart, CostEstimationErrorType errorType);
		string GetErrorLog();
	}
}
