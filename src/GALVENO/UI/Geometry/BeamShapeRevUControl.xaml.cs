/*
 * Displays the picture for this beam shape and binds the XAML to a clone of the given IRegion2D
 * model. PictureName returns the image path, and OnModelChanged sets the DataContext.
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
	/// Interaction logic for BeamShapeRevUControl.xaml
	/// </summary>
	public partial class BeamShapeRevUControl : ObjectViewModelControlBase
	{
		public BeamShapeRevUControl()
		{
			this.InitializeComponent();
		}

		public string PictureName
		{
			get
			{
				String pictureName = "Pictures\\BeamShapeRevU.png";
				// The path is resolved next to the assembly that defines this object's runtime
				// type, giving D\Pictures\BeamShapeRevU.png for folder D.
				System.Reflection.Assembly assembly = System.Reflection.Assembly.GetAssembly(this.GetType());
				if (assembly != null)
				{
					System.IO.FileInfo fileInfo = new System.IO.FileInfo(assembly.Location);
					pictureName = System.IO.Path.Combine(fileInfo.DirectoryName, pictureName);
				}
				return pictureName;
			}
		}

		protected override void OnModelChanged(object oldValue, object newValue)
		{
			// Null input, or the identical reference passed again, is ignored.
			if (newValue == null)
				return;

			if (oldValue == newValue)
				return;

			// The cast throws unless newValue is an IRegion2D. The binding source is the Clone
			// result, not the model passed in.
			Object newModelValue = ((IRegion2D)newValue).Clone();

			this.DataContext = newModelValue;
		}

		private void ObjectViewModelControlBase_Loaded(object sender, RoutedEventArgs e)
		{

		}
	}
}
