/*
 * Shows the picture for this composite beam through PictureName. Unlike the beam-shape controls,
 * it does not override OnModelChanged, so it sets no DataContext of its own.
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
	/// Interaction logic for CompositeBeamBox1Control.xaml
	/// </summary>
	public partial class CompositeBeamBox1Control : ObjectViewModelControlBase
	{
		public CompositeBeamBox1Control()
		{
			this.InitializeComponent();
		}

		public string PictureName
		{
			get
			{
				String pictureName = "Pictures\\CompositeBeamBox1.png";
				// The path is resolved against the folder of the assembly defining this object's
				// runtime type.
				System.Reflection.Assembly assembly = System.Reflection.Assembly.GetAssembly(this.GetType());
				if (assembly != null)
				{
					System.IO.FileInfo fileInfo = new System.IO.FileInfo(assembly.Location);
					// With folder D this yields D\Pictures\CompositeBeamBox1.png. If no assembly
					// is found, the relative path is returned.
					pictureName = System.IO.Path.Combine(fileInfo.DirectoryName, pictureName);
				}
				return pictureName;
			}
		}

		private void ObjectViewModelControlBase_Loaded(object sender, RoutedEventArgs e)
		{

		}
	}
}
