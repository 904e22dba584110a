using System;
using System.Windows.Media;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Palette preferences of the steel connection scenes, kept as XML in the shared settings.
	/// </summary>
	[Serializable]
	public class PaletteSettingData
	{
		/// <summary>Colour at the top of the background gradient of the 3D view.</summary>
		public Color BackgroundFirstColor { get; set; } = Colors.White;

		/// <summary>Colour at the bottom of the background gradient of the 3D view.</summary>
		public Color BackgroundSecondColor { get; set; } = Colors.LightSteelBlue;
	}
}
