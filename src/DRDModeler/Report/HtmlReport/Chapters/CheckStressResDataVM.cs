/*
 * Builds a minimal report row for a stress check, filling only an escaped name, the check value
 * and an OK/NotOK status from comparing that value with its limit.
 */
using static CI.Extension;
using DRDModeler.DRDPlugIn;
using DRDModeler.Properties;

namespace DRDModeler.Report.HtmlReport.Chapters
{
	internal class CheckStressResDataVM : CheckResDataBaseVM
    {
		public CheckStressResDataVM(StressCheckResData bondResults)
		{
			Name = System.Security.SecurityElement.Escape(bondResults.Name);
			CheckValue = bondResults.CheckValue;
			CheckStatus = bondResults.CheckValue.IsLesserOrEqual(bondResults.LimitCheckValue) ? Resources.OK : Resources.NotOK;
		}
	}
}
