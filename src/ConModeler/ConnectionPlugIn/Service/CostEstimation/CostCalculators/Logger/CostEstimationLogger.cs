/*
 * Collects cost estimation problems keyed by element id and turns them into text. Estimators call
 * AppendError while pricing. GetErrorLog then writes one line per element with its localized part
 * name, the element name and a message for each error type.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace ConModeler.ConnectionPlugIn.Service.CostEstimation.CostCalculators.Logger
{
	public class CostEstimationLogger : ICostEstimationLogger
	{
		public CostEstimationLogger()
		{
			costEstimationErrors = new Dictionary<int, CostEstimationErrorInfo>();
		}

		private IDictionary<int, CostEstimationErrorInfo> costEstimationErrors { get; set; }

		public void AppendError(int elementId, string elementName, CostEstimationPart costEstimationPart, 
			CostEstimationErrorType errorType)
		{
			// For an id already seen, only a new error type is added; the name and part stay as
			// given on the first call.
			if (costEstimationErrors.TryGetValue(elementId, out CostEstimationErrorInfo info))
			{
				if (!info.ErrorTypes.Contains(errorType)) 
					info.ErrorTypes.Add(errorType); 
			}
			else
			{
				var errorInfo = new CostEstimationErrorInfo(elementName, costEstimationPart);
				errorInfo.ErrorTypes.Add(errorType);
				costEstimationErrors.Add(elementId, errorInfo); 
			}
		}

		public string GetErrorLog()
		{
			var errorLog = new StringBuilder();
			foreach (KeyValuePair<int, CostEstimationErrorInfo> error in costEstimationErrors)
			{
				// The part enum's name is used as a resource key, so each part needs a resource of
				// that exact name to be localized.
				errorLog.Append("\t " + GetResourceString(error.Value.CostEstimationPart.ToString()) + " " + error.Value.ElementName + ": ");
				foreach (CostEstimationErrorType errorType in error.Value.ErrorTypes)
				{
					// Messages are appended back to back with no separator; an error type without
					// a case here adds nothing.
					switch (errorType)
					{ 
						case CostEstimationErrorType.Object:
							errorLog.Append(ConModeler.Properties.Resources.CostEstimationInfoMsgUndefinedObject);
							break;
						case CostEstimationErrorType.Material:
							errorLog.Append(ConModeler.Properties.Resources.CostEstimationInfoMsgMaterialMissing);
							break;
						case CostEstimationErrorType.Geometry:
							errorLog.Append(ConModeler.Properties.Resources.CostEstimationInfoMsgGeometryErrors);
							break;
						case CostEstimationErrorType.UnitCost:
							errorLog.Append(ConModeler.Properties.Resources.CostEstimationInfoMsgUnitCostMissing);
							break;
					}
				}

				errorLog.AppendLine();
			}

			return errorLog.ToString();
		}

		private string GetResourceString(string value)
		{
			// When no resource matches, the raw enum name is shown; for example, Bolt prints as
			// "Bolt".
			return ConModeler.Properties.Resources.ResourceManager.GetString(value) ?? value;
		}
	}
}
