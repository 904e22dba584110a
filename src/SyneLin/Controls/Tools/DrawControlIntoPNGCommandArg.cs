using System.IO;
using System.Windows;

namespace SyneLin.Controls.Tools
{
	/// <summary>
	/// What <see cref="DrawControlIntoPNGCommand"/> draws and where: the control, the picture size in
	/// pixels at scale 1, the screen scale factor and the stream the PNG is written to.
	/// </summary>
	public class DrawControlIntoPNGCommandArg
	{
		public Stream FileStream { get; set; }

		public FrameworkElement Control { get; set; }

		public int Width { get; set; }

		public int Height { get; set; }

		public double ScreenScaleFactor { get; set; }
	}
}
