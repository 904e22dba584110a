using System.Windows;
using CI.SceneDrw2D;

namespace CI.ControlLibraryWpf
{
	/// <summary>
	/// What a 2D scene control shows: the scene, the visible window onto it and the watermark.
	/// Stand-in for the drawing presenter: it keeps the scene and works out the zoom; the drawing
	/// itself is the renderer's (not rebuilt here).
	/// </summary>
	public class WpfPresenterScene2D
	{
		/// <summary>Whether the coordinate-system shape is drawn.</summary>
		public enum StatusCoordShape
		{
			NotDefined,
			Hidden,
			Visible,
		}

		public StatusCoordShape CoordShapeFlag { get; set; }

		public string WaterMark { get; set; }

		public Scene2D Scene { get; private set; }

		/// <summary>Size of the control the scene is shown in.</summary>
		public Size ViewSize { get; set; }

		/// <summary>The part of the scene that is visible.</summary>
		public Rect VisibleArea { get; private set; } = Rect.Empty;

		/// <summary>Replaces the scene; with zoomAll the whole scene is made visible.</summary>
		public void RewriteScene(Scene2D scene, bool zoomAll)
		{
			Scene = scene;
			if (zoomAll)
				ZoomAll();
		}

		/// <summary>Fits the whole scene into the view, with a margin in percent of the scene size.</summary>
		public void ZoomAll(double marginPercent = 0.0)
		{
			var bounds = Scene?.Bounds ?? Rect.Empty;
			if (bounds.IsEmpty)
			{
				VisibleArea = Rect.Empty;
				return;
			}
			double mx = bounds.Width * marginPercent / 100.0, my = bounds.Height * marginPercent / 100.0;
			bounds.Inflate(mx, my);
			// the visible area keeps the aspect ratio of the view
			if (ViewSize.Width > 0 && ViewSize.Height > 0 && bounds.Width > 0 && bounds.Height > 0)
			{
				double viewRatio = ViewSize.Width / ViewSize.Height, sceneRatio = bounds.Width / bounds.Height;
				if (sceneRatio < viewRatio)
					bounds.Inflate((bounds.Height * viewRatio - bounds.Width) / 2.0, 0);
				else
					bounds.Inflate(0, (bounds.Width / viewRatio - bounds.Height) / 2.0);
			}
			VisibleArea = bounds;
		}
	}
}
