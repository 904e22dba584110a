using System;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace GALVENO.UI.Common.Controls.ItemsTree.Helpers
{
	public static class ImageSourceHelper
	{
		/// <summary>
		/// The image at a pack URI, such as "/Assembly;component/Images/a.png".
		/// </summary>
		public static ImageSource GetImageSourceFromURI(string uri)
		{
			return new BitmapImage(new Uri(uri, UriKind.RelativeOrAbsolute));
		}
	}
}
