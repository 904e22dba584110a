using System.Windows;

namespace GALVENO.UI.Common.Controls
{
	/// <summary>
	/// A plain dialog window that shows one control (<see cref="MyContent"/>) and sizes itself to
	/// it; the shown control ends the dialog by setting the window's DialogResult.
	/// </summary>
	public class SimpleWindow : Window
	{
		public SimpleWindow()
		{
			SizeToContent = SizeToContent.WidthAndHeight;
			WindowStartupLocation = WindowStartupLocation.CenterOwner;
			ShowInTaskbar = false;
		}

		/// <summary>
		/// The control the window shows.
		/// </summary>
		public object MyContent
		{
			get { return Content; }
			set { Content = value; }
		}
	}
}
