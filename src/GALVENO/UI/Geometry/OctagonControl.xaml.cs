/*
 * Shows the editing view for an octagon region. PictureName points to Pictures\Octagon.png beside
 * the assembly file, or returns the bare relative path when no assembly is found. A new non-null
 * model replaces the DataContext with the result of its Clone().
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Effects;
using CI.Geometry2D;
using CI.SceneDrw2D;
using CI.Common;
using GALVENO.UI.Common;
using System.IO;
using System.Reflection;

namespace GALVENO.UI.Geometry
{
	public partial class OctagonControl : ObjectViewModelControlBase
	{
		public OctagonControl()
		{
			this.InitializeComponent();
		}

		public string PictureName
		{
			get
			{
				string fileName = "Pictures\\Octagon.png";
				Assembly ass = Assembly.GetAssembly(this.GetType());
				if (ass != null)
				{
					FileInfo fi = new FileInfo(ass.Location);
					fileName = Path.Combine(fi.DirectoryName, fileName);
				}
				return fileName;
			}
		}

		protected override void OnModelChanged(object oldValue, object newValue)
		{
			if (newValue == null)
				return;

			// Passing the same instance again is ignored, so the DataContext is not cloned a
			// second time.
			if (oldValue == newValue)
				return;

			this.DataContext = ((IRegion2D)newValue).Clone();
		}
		private void ObjectViewModelControlBase_Loaded(object sender, RoutedEventArgs e)
		{
		}
	}
}
