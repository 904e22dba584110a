using System.Windows;
using System.Windows.Controls;
using CI.SceneDrw2D;

namespace CI.ControlLibraryWpf.Controls
{
	/// <summary>
	/// Two 2D scenes side by side (a result and its legend); Split is the left scene's share of the
	/// width. Stand-in for the drawing control: it holds the scenes and sizes their views; it draws nothing.
	/// </summary>
	public class TwoScene2DControl : Control
	{
		double split = 0.5;

		public TwoScene2DControl()
		{
			SizeChanged += (s, e) => UpdateViewSizes(e.NewSize);
		}

		public WpfPresenterScene2D LeftPresenter { get; } = new WpfPresenterScene2D();

		public WpfPresenterScene2D RightPresenter { get; } = new WpfPresenterScene2D();

		public Scene2D SceneLeft
		{
			get => LeftPresenter.Scene;
			set => LeftPresenter.RewriteScene(value, true);
		}

		public Scene2D SceneRight
		{
			get => RightPresenter.Scene;
			set => RightPresenter.RewriteScene(value, true);
		}

		public double Split
		{
			get => split;
			set
			{
				split = value;
				UpdateViewSizes(RenderSize);
			}
		}

		void UpdateViewSizes(Size size)
		{
			LeftPresenter.ViewSize = new Size(size.Width * split, size.Height);
			RightPresenter.ViewSize = new Size(size.Width * (1.0 - split), size.Height);
			LeftPresenter.ZoomAll();
			RightPresenter.ZoomAll();
		}
	}
}
