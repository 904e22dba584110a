/*
 * Presents the picture for this beam shape and binds its XAML to a cloned IRegion2D model.
 * PictureName builds the image path, and OnModelChanged sets the DataContext whenever a different
 * model arrives.
 */
using GALVENO.UI.Common;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using CI.Geometry2D;

namespace GALVENO.UI.Geometry
{
	/// <summary>
	/// Interaction logic for BeamShapeTrevChamferHaunchDControl.xaml
	/// </summary>
	public partial class BeamShapeTrevChamferHaunchDControl : ObjectViewModelControlBase
	{
		public BeamShapeTrevChamferHaunchDControl()
		{
			this.InitializeComponent();
		}

		public string PictureName
		{
			get
			{
				String pictureName = "Pictures\\BeamShapeTrevChamferHaunchD.png";
				// The runtime type's assembly decides the folder. If none is found, the relative
				// path "Pictures\BeamShapeTrevChamferHaunchD.png" is returned.
				System.Reflection.Assembly assembly = System.Reflection.Assembly.GetAssembly(this.GetType());
				if (assembly != null)
				{
					System.IO.FileInfo fileInfo = new System.IO.FileInfo(assembly.Location);
					// With folder D the result is D\Pictures\BeamShapeTrevChamferHaunchD.png.
					pictureName = System.IO.Path.Combine(fileInfo.DirectoryName, pictureName);
				}
				return pictureName;
			}
		}

		protected override void OnModelChanged(object oldValue, object newValue)
		{
			// A null model, or the same reference, leaves the current DataContext in place.
			if (newValue == null)
				return;

			if (oldValue == newValue)
				return;

			// The cast throws for a model that is not an IRegion2D. DataContext gets Clone's
			// result.
			Object newModelValue = ((IRegion2D)newValue).Clone();

			this.DataContext = newModelValue;
		}

		private void ObjectViewModelControlBase_Loaded(object sender, RoutedEventArgs e)
		{

		}
	}
}
