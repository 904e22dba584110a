using CI.GraphicModel;

namespace PrideZa.SharedSettings.Models
{
	/// <summary>
	/// Settings of the 3D scene.
	/// </summary>
	public class Scene3d
	{
		public RendererType Standard3dGraphics { get; set; }

		/// <summary>
		/// Draws the scene window on screen, for graphic adapters that cannot render hidden windows.
		/// </summary>
		public bool ModeForIncompatibleGraphicAdapters { get; set; }
	}
}
