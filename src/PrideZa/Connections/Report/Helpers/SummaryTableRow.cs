/*
 * Presents one SummaryCheckResData as a table row, with pass-through name and value, a message
 * formatted in the given culture and a status that is hidden for display-only contexts.
 */
using System.Globalization;
using ConModeler.ConnectionPlugIn;

namespace PrideZa.Connections.Report.Helpers;

internal class SummaryTableRow
{
	public SummaryTableRow(CultureInfo cultureInfo, SummaryCheckResData summaryRes)
	{
		this.cultureInfo = cultureInfo;
		this.summaryRes = summaryRes;
	}

	public string Name => summaryRes.Name;

	public string UnityCheckMessage => summaryRes.UnityCheckMessage(cultureInfo);

	public double CheckValue => summaryRes.CheckValue;

	public bool? CheckStatus
	{
		get
		{
			// Total-result and allowed-capacity display rows return null, so no pass/fail is
			// shown; other rows keep the stored status.
			if (summaryRes.CheckContext == SummaryCheckResData.Context.TotResultShear || summaryRes.CheckContext == SummaryCheckResData.Context.TotResultTensile || summaryRes.CheckContext == SummaryCheckResData.Context.AllowedTensionDisplay || summaryRes.CheckContext == SummaryCheckResData.Context.AllowedShearDisplay || summaryRes.CheckContext == SummaryCheckResData.Context.AllowedCompressionDisplay || summaryRes.CheckContext == SummaryCheckResData.Context.AllowedBendingDisplay)
				return null;
			else return summaryRes.CheckStatus;
		}
	}

	private CultureInfo cultureInfo;
	private SummaryCheckResData summaryRes;
}
