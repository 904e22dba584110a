using System.Collections.Generic;

namespace PrideZa.ReportTools.ReportModel
{
	public class TableRow
	{
		public TableRow(IEnumerable<TableCell> cells)
		{
			Cells = new List<TableCell>(cells ?? new TableCell[0]);
		}

		public List<TableCell> Cells { get; }
	}
}
