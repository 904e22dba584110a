using System.Drawing;
using System.Drawing.Drawing2D;

namespace CI.Common.Tools
{
	/// <summary>
	/// Helpers for bitmaps.
	/// </summary>
	public static class BitmapHelper
	{
		/// <summary>
		/// A new bitmap of the given size with the image drawn stretched into it.
		/// </summary>
		public static Bitmap ResizeBitmap(Bitmap image, Size size)
		{
			var result = new Bitmap(size.Width, size.Height);
			result.SetResolution(image.HorizontalResolution, image.VerticalResolution);
			using (var graphics = Graphics.FromImage(result))
			{
				graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
				graphics.SmoothingMode = SmoothingMode.HighQuality;
				graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
				graphics.DrawImage(image, new Rectangle(0, 0, size.Width, size.Height));
			}

			return result;
		}
	}
}
