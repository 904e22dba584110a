/*
 * Edits a CellOne region and shows a preview of it. The nested property control reports committed
 * edits; each report, each tab change and loading all redraw the cross-section into a fresh
 * Scene2D, which then replaces the scene control's content. Drawing happens only while the second
 * tab is selected, so edits made on the first tab appear once the preview tab is opened.
 */
using CI.Geometry2D;
using CI.SceneDrw2D;
using SceneDrw2D = CI.SceneDrw2D;
using CI.SceneDrw2D.Shapes;
using GALVENO.UI.Common;
using GALVENO.UI.Geometry.Dimensions;
using GALVENO.UI.Presentation.Factories;
using GALVENO.UI.Presentation2D.CrossSection;
using GALVENO.UI.Presentation2D.PresentStrategy;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Media3D;
using GALVENO.UI.Presentation2D;
using GALVENO.UI.Geometry.Dimensions.Specials;
using GALVENO.UI.Presentation2D.Settings;

namespace GALVENO.UI.Geometry
{
	/// <summary>
	/// Interaction logic for CellOneControl.xaml
	/// </summary>
	public partial class CellOneControl : ObjectViewModelControlBase
	{
		private SceneDrw2D.Scene2D scene = null;
		/// <summary>
		/// Drawing settings reused for every redraw; the constructor sets the dimension text height
		/// to 0.0035 and turns on labels for special points.
		/// </summary>
		CrossSectionPresenterSetup cssSetup = null;
		public CellOneControl()
		{
			this.InitializeComponent();
			this.RegisterTextBoxes();
			this.scene = new Scene2D();
			this.sceneControl2D.PresenterScene.CoordShapeFlag = CI.ControlLibraryWpf.WpfPresenterScene2D.StatusCoordShape.NotDefined;
			this.cssSetup = new UI.Presentation2D.CrossSection.CrossSectionPresenterSetup();
			this.cssSetup.DimensionSetup.DimensionTextHeight = 0.0035;
			this.cssSetup.DimensionSetup.LabelSpecialPoints = true;
		}

		public string PictureName
		{
			get
			{
				string fileName = "Pictures\\CellOne.png";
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

			this.DataContext = ((IRegion2D)newValue).Clone();
		}
		private void ObjectViewModelControlBase_Loaded(object sender, RoutedEventArgs e)
		{
			this.RefreshScene();
		}
		void RegisterTextBoxes()
		{
			this.CellOnePropertyControl.RegisterTextBoxes(this.RefreshScene);
		}
		private void RefreshScene()
		{
			if (this.scene == null || this.tabControl.SelectedIndex != 1)
				return;

			// A layout pass at a fixed 500 by 400 size gives the scene control dimensions before
			// ZoomAll fits the drawing into it.
			this.sceneControl2D.Width = 500d; this.sceneControl2D.Height = 400d;
			this.sceneControl2D.Measure(new Size(500, 400));
			this.sceneControl2D.Arrange(new Rect(new Size(500, 400)));
			this.scene = new Scene2D();
			// If the DataContext is not a CellOne, the empty scene is still written, which clears
			// the previous drawing.
			if (this.DataContext is CellOne crossSection)
			{
				CrossSectionPresenter.PresentCrossSectionRegion(crossSection, this.scene, cssSetup, false, true, true, 0d, null);
			}
			this.sceneControl2D.PresenterScene.RewriteScene(this.scene, true);
			this.sceneControl2D.PresenterScene.ZoomAll(3);
		}

		private void tabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			this.RefreshScene();
		}
	}
}
