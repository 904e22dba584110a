/*
 * Shows the editing view for one region shape. PictureName builds a path to its picture file in
 * the Pictures folder beside the loaded assembly. Each new non-null model is cast to IRegion2D,
 * and the result of its Clone() becomes the DataContext.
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
	public partial class BeamShapeBox1Control : ObjectViewModelControlBase
	{
		public BeamShapeBox1Control()
		{
			this.InitializeComponent();
		}

		public string PictureName
		{
			get
			{
				string fileName = "Pictures\\BeamShapeBox1.png";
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

			if (oldValue == newValue)
				return;

			// Throws InvalidCastException if the model does not implement IRegion2D.
			this.DataContext = ((IRegion2D)newValue).Clone();
		}
		private void ObjectViewModelControlBase_Loaded(object sender, RoutedEventArgs e)
		{
		}
	}
}
