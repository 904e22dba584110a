using System.Drawing.Imaging;
using System.Globalization;

namespace PrideZa.Connections.PresentationLogic.Dto
{
	/// <summary>
	/// A picture the report saves: its name, the culture of its texts, its size and its file format.
	/// </summary>
	public abstract record ImageSettingsBase
	{
		public string Name { get; set; }

		public CultureInfo CultureInfo { get; set; } = CultureInfo.InvariantCulture;

		public int Width { get; set; }

		public int Height { get; set; }

		public ImageFormat Format { get; set; } = ImageFormat.Png;
	}
}
