using System.Collections.Generic;

namespace PrideZa.ReportTools.ReportBuilder.ImagesForRows
{
	/// <summary>Images shown in a column of their own beside the rows of a table, each beside the rows it belongs to.</summary>
	public interface IImagesForRows
	{
		/// <summary>Header of the image column.</summary>
		string Header { get; }

		IList<ImageForRows> Images { get; }
	}
}
