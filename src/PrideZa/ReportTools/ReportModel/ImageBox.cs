namespace PrideZa.ReportTools.ReportModel
{
	/// <summary>An image of a report: the file, how it is sized and its caption.</summary>
	public class ImageBox
	{
		public enum ImageSizeMode
		{
			Normal,
			Stretch,
			Zoom
		}

		public string Path { get; set; }

		public ImageSizeMode SizeMode { get; set; }

		public string Caption { get; set; }
	}
}
