/*
 * Supplies the rows of the code settings table as CodeSettingsTableRow items.
 */
using PrideZa.Connections.Report.Helpers;
using System.Collections.Generic;

namespace PrideZa.Connections.Report.Providers
{
	public interface ICodeSettingsProvider
	{
		IEnumerable<CodeSettingsTableRow> GetTableRows();
	}
}
