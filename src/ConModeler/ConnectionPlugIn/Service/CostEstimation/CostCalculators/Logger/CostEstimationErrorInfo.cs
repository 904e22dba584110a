/*
 * Holds the name and part of one element that failed cost estimation, plus the error kinds raised
 * for it. The logger keeps one of these per element id and adds each kind to the list at most
 * once.
 */
using System.Collections.Generic;

namespace ConModeler.ConnectionPlugIn.Service.CostEstimation.CostCalculators.Logger
{
	public class CostEstimationErrorInfo 
	{
		public CostEstimationErrorInfo(string elementName, CostEstimationPart costEstimationPart)
		{
			ElementName = elementName;
			this.CostEstimationPart = costEstimationPart;
			ErrorTypes = new List<CostEstimationErrorType>();
		}

		public string ElementName { get; private set; }
		public CostEstimationPart CostEstimationPart { get; private set; }
		public IList<CostEstimationErrorType> ErrorTypes { get; set; }
	}
}
