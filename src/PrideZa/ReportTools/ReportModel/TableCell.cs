namespace PrideZa.ReportTools.ReportModel
{
	/// <summary>A cell of a <see cref="TableRow"/> in the column of the index given.</summary>
	public class TableCell
	{
		public TableCell(int columnIndex)
		{
			ColumnIndex = columnIndex;
		}

		public int ColumnIndex { get; }

		/// <summary>The value shown, written as text.</summary>
		public object Content { get; set; }
	}
}
