using System.Windows;
using System.Windows.Controls;
using CI.SceneDrw2D;

namespace CI.ControlLibraryWpf
{
	/// <summary>
	/// WPF control showing a 2D scene. Stand-in for the drawing control: it holds the scene in its
	/// presenter and keeps the presenter's view size; it draws nothing.
	/// </summary>
	public class SceneControl2D : Control
	{
		public SceneControl2D()
		{
			SizeChanged += (s, e) => PresenterScene.ViewSize = e.NewSize;
		}

		public WpfPresenterScene2D PresenterScene { get; } = new WpfPresenterScene2D();

		public Scene2D Scene => PresenterScene.Scene;

		public void UpdateScene(Scene2D scene, bool zoomAll) => PresenterScene.RewriteScene(scene, zoomAll);

		public void ZoomAll() => PresenterScene.ZoomAll();
	}
}
