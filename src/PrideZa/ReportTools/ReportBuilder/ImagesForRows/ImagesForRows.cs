using System.Collections.Generic;

namespace PrideZa.ReportTools.ReportBuilder.ImagesForRows
{
	public class ImagesForRows : IImagesForRows
	{
		public string Header { get; set; }

		public IList<ImageForRows> Images { get; } = new List<ImageForRows>();
	}
}
