/*
 * Sets up a 3D viewport: it applies a background gradient from the palette and fixed rendering
 * defaults. Then, if a setup assembly loads and yields an IScene3DSetup, it overrides pointer
 * sizing, antialiasing, smoothing, the orientation guide and the renderer with that object's
 * values. The defaults are set first, so the optional setup only replaces them.
 */
using System.Reflection;
using CI.GraphicModel;
using GALVENO.Services.Common.Setup;
using ConModeler.ConnectionPlugIn;

namespace PrideZa.Services.Scene3D
{
	internal static class SetViewportParameters
	{
		public static void Execute(IViewport viewport)
		{
			PaletteSettingData paletteSettingData = ScreenReader.GetPaletteSettingData();
			System.Windows.Media.Color backgroundFirstColor = paletteSettingData.BackgroundFirstColor;
			System.Drawing.Color topColor = System.Drawing.Color.FromArgb(backgroundFirstColor.A, backgroundFirstColor.R, backgroundFirstColor.G, backgroundFirstColor.B);
			// Top and middle both use the first palette colour, so the gradient only changes
			// between middle and bottom.
			System.Drawing.Color middleColor = System.Drawing.Color.FromArgb(backgroundFirstColor.A, backgroundFirstColor.R, backgroundFirstColor.G, backgroundFirstColor.B);
			System.Windows.Media.Color backgroundSecondColor = paletteSettingData.BackgroundSecondColor;
			System.Drawing.Color bottomColor = System.Drawing.Color.FromArgb(backgroundSecondColor.A, backgroundSecondColor.R, backgroundSecondColor.G, backgroundSecondColor.B);
			double gradientRatio = 0.7;
			viewport.SetBkGradient(topColor, middleColor, bottomColor, gradientRatio);
			viewport.CreateCrossSectionRects();
			viewport.LoadImages();
			viewport.SetAntialiasing(AntialiasingSamplesNumberType.Sixteen);
			viewport.SetSmoothLines(true);
			viewport.SetSmoothText(true);
			viewport.SetShowOrientationGuide(true);
			viewport.SetAlternativeSelectionBehavior(false);

			Assembly setupAssembly = null;
			try
			{
				// Only a missing assembly counts as no setup, which keeps the defaults above;
				// other load errors are not caught here.
				setupAssembly = Assembly.Load("unreadable-setup-assembly-name");
			}
			catch (System.IO.FileNotFoundException)
			{
				setupAssembly = null;
			}
			if (setupAssembly != null)
			{
				object setupInstance = setupAssembly.CreateInstance("unreadable-setup-type-name");
				// A null instance or one of another type fails this test, so nothing is
				// overridden.
				if (setupInstance is IScene3DSetup setup)
				{
					viewport.SetAdjustPointerSizeAccordingToModelScope(setup.AdjustPointerSizeAccordingToModelScope);
					viewport.SetAntialiasing(setup.Sampling);
					viewport.SetSmoothLines(setup.Smoothing);
					viewport.SetSmoothText(setup.Smoothing);
					viewport.SetShowOrientationGuide(setup.ShowOrientationGuide);
					viewport.SetRenderer(setup.Renderer);
				}
			}
		}
	}
}
