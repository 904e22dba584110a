using System;
using System.Drawing;

namespace CI.GraphicModel
{
	/// <summary>
	/// The 3D viewport of a scene: the view direction, the camera, the display mode and rendering
	/// options. It is implemented by the renderer's control.
	/// </summary>
	public interface IViewport : IDisposable
	{
		ViewType TypeOfView { get; set; }

		ViewActionMode ViewActionMode { get; set; }

		CameraProjection CameraProjectionType { get; set; }

		DisplayTypeMode DisplayTypeMode { get; set; }

		double ZoomFactor { get; set; }

		void ZoomFit();

		void Invalidate();

		/// <summary>Sets the view to the clipping box, from its back when reverse is set.</summary>
		void SetViewToClippingBox(bool reverse);

		Bitmap RenderToBitmap();

		Bitmap RenderToBitmap(int width, int height);

		void SetBkGradient(Color top, Color middle, Color bottom, double gradientRatio);

		void CreateCrossSectionRects();

		void LoadImages();

		void SetAntialiasing(AntialiasingSamplesNumberType samples);

		void SetSmoothLines(bool smooth);

		void SetSmoothText(bool smooth);

		void SetShowOrientationGuide(bool show);

		void SetAlternativeSelectionBehavior(bool alternative);

		void SetAdjustPointerSizeAccordingToModelScope(bool adjust);

		void SetRenderer(RendererType renderer);

		void HideOriginSymbol();

		bool ShowViewCubeIcon { get; set; }

		bool PlanarReflections { get; set; }
	}
}
