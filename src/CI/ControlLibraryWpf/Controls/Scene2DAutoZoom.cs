using System.Windows;

namespace CI.ControlLibraryWpf.Controls
{
	/// <summary>
	/// 2D scene control that zooms to the whole scene. Stand-in for the drawing control (draws nothing).
	/// </summary>
	public class Scene2DAutoZoom : SceneControl2D
	{
		public static readonly DependencyProperty SpaceLevelProperty =
			DependencyProperty.Register(nameof(SpaceLevel), typeof(double), typeof(Scene2DAutoZoom), new PropertyMetadata(0.0));

		public static readonly DependencyProperty AllowDropItemsProperty =
			DependencyProperty.Register(nameof(AllowDropItems), typeof(bool), typeof(Scene2DAutoZoom), new PropertyMetadata(false));

		public static readonly DependencyProperty ZoomExtentsOnLoadProperty =
			DependencyProperty.Register(nameof(ZoomExtentsOnLoad), typeof(bool), typeof(Scene2DAutoZoom), new PropertyMetadata(true));

		public Scene2DAutoZoom()
		{
			Loaded += (s, e) =>
			{
				if (ZoomExtentsOnLoad)
					ZoomAll();
			};
		}

		/// <summary>Margin around the scene when zoomed to it, in percent of the scene size.</summary>
		public double SpaceLevel
		{
			get => (double)GetValue(SpaceLevelProperty);
			set => SetValue(SpaceLevelProperty, value);
		}

		public bool AllowDropItems
		{
			get => (bool)GetValue(AllowDropItemsProperty);
			set => SetValue(AllowDropItemsProperty, value);
		}

		public bool ZoomExtentsOnLoad
		{
			get => (bool)GetValue(ZoomExtentsOnLoadProperty);
			set => SetValue(ZoomExtentsOnLoadProperty, value);
		}

		public string Description { get; set; }

		public new void ZoomAll() => PresenterScene.ZoomAll(SpaceLevel);
	}
}
