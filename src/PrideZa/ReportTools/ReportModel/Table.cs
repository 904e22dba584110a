using System.Collections.Generic;

namespace PrideZa.ReportTools.ReportModel
{
	/// <summary>A table of a report built cell by cell.</summary>
	public class Table
	{
		public string Name { get; set; }

		public List<TableColumn> Columns { get; } = new List<TableColumn>();

		public List<TableRow> Rows { get; } = new List<TableRow>();
	}
}
