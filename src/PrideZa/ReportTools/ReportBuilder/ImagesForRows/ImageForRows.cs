namespace PrideZa.ReportTools.ReportBuilder.ImagesForRows
{
	/// <summary>An image beside <see cref="RowCount"/> rows of a table, from the row <see cref="RowIndex"/> (the first row is 1).</summary>
	public class ImageForRows
	{
		public ImageForRows(string imagePath, int rowCount, int rowIndex)
		{
			ImagePath = imagePath;
			RowCount = rowCount;
			RowIndex = rowIndex;
		}

		public string ImagePath { get; }

		public int RowCount { get; }

		public int RowIndex { get; }
	}
}
