using System.Drawing;
using System.Windows.Media.Imaging;

namespace CI.Common.Tools
{
	/// <summary>
	/// Makes bitmaps from other bitmaps.
	/// </summary>
	public static class BitmapFactory
	{
		/// <summary>
		/// A copy of the image with its blank margins (rows and columns of the colour of the top left
		/// pixel) cut off, keeping <paramref name="margin"/> pixels of them on each side where the
		/// image has them. A blank image is copied whole.
		/// </summary>
		public static Bitmap CreateTrimmedBitmap(Bitmap image, int margin)
		{
			Color background = image.GetPixel(0, 0);
			int left = image.Width, top = image.Height, right = -1, bottom = -1;
			for (int y = 0; y < image.Height; y++)
			{
				for (int x = 0; x < image.Width; x++)
				{
					if (image.GetPixel(x, y).ToArgb() == background.ToArgb())
						continue;
					left = System.Math.Min(left, x);
					right = System.Math.Max(right, x);
					top = System.Math.Min(top, y);
					bottom = System.Math.Max(bottom, y);
				}
			}

			if (right < 0)
				return new Bitmap(image);

			left = System.Math.Max(0, left - margin);
			top = System.Math.Max(0, top - margin);
			right = System.Math.Min(image.Width - 1, right + margin);
			bottom = System.Math.Min(image.Height - 1, bottom + margin);
			return image.Clone(new Rectangle(left, top, right - left + 1, bottom - top + 1), image.PixelFormat);
		}

		/// <summary>
		/// Renders the visual into a bitmap of the given pixel size and resolution and writes it as a
		/// PNG picture into the stream.
		/// </summary>
		public static void WritePNG(System.Windows.Media.Visual visual, System.IO.Stream stream, double width, double height, double dpiX, double dpiY)
		{
			var bitmap = new RenderTargetBitmap((int)width, (int)height, dpiX, dpiY, System.Windows.Media.PixelFormats.Pbgra32);
			bitmap.Render(visual);
			var encoder = new PngBitmapEncoder();
			encoder.Frames.Add(BitmapFrame.Create(bitmap));
			encoder.Save(stream);
		}
	}
}
