using System.Collections.Generic;
using PrideZa.Connections.Report.Helpers;

namespace PrideZa.Connections.Report.Tables.HK
{
	/// <summary>
	/// The weld table of the HK code: the table manager of the base, with no columns of its own.
	/// </summary>
	internal partial class WeldTablesHK
	{
		public ReportTableManager GetWelds(IList<WeldCheckResDataAdapter> designDataResults) => RepTabMan;
	}
}
