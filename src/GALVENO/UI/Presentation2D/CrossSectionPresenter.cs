namespace GALVENO.UI.Presentation2D
{
	using CI.Geometry2D;
	using CI.GiCL2D;
	using CI.SceneDrw2D;
	using GALVENO.StructModel.Libraries.CrossSection;
	using System.Windows.Media;

	/// <summary>
	/// Draws a cross-section into a 2D scene: each component's region filled, then outlined.
	/// </summary>
	public static class CrossSectionPresenter
	{
		public static void PresentCrossSection(ICrossSection css, Scene2D scene)
		{
			Scene2D.Brush brush = new Scene2D.Brush(Colors.LightGray);
			Scene2D.Pen pen = new Scene2D.Pen(Colors.Black);
			foreach (ICssComponent component in css.Components)
			{
				if (component.Geometry == null)
				{
					continue;
				}

				Path2D path = ConvertorGeometry2DToPath2D.Convert(component.Geometry);
				scene.AddRegion(path, brush, component);
				scene.AddRegion(path, pen, component);
			}
		}
	}
}
