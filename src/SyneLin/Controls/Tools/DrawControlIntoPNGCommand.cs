using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace SyneLin.Controls.Tools
{
	/// <summary>
	/// Lays a control out at the given size and writes it as a PNG picture into the given stream.
	/// </summary>
	public static class DrawControlIntoPNGCommand
	{
		public static void Execute(DrawControlIntoPNGCommandArg arg)
		{
			var control = arg.Control;
			var size = new Size(arg.Width, arg.Height);
			control.Measure(size);
			control.Arrange(new Rect(size));
			control.UpdateLayout();

			double scale = arg.ScreenScaleFactor;
			var bitmap = new RenderTargetBitmap((int)(arg.Width * scale), (int)(arg.Height * scale), 96d * scale, 96d * scale, PixelFormats.Pbgra32);
			bitmap.Render(control);

			var encoder = new PngBitmapEncoder();
			encoder.Frames.Add(BitmapFrame.Create(bitmap));
			encoder.Save(arg.FileStream);
		}
	}
}
