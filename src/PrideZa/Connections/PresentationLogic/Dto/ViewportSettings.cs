using CI.GraphicModel;

namespace PrideZa.Connections.PresentationLogic.Dto
{
	/// <summary>
	/// A picture of the 3D scene: it is rendered at the viewport size and then resized to
	/// Width x Height; colours and display mode of the scene.
	/// </summary>
	public abstract record ViewportSettings : ImageSettingsBase
	{
		protected ViewportSettings()
		{
			Width = 800;
			Height = 600;
		}

		public int ViewportWidth { get; set; } = 1600;

		public int ViewportHeight { get; set; } = 1200;

		public bool BlackAndWhite { get; set; }

		public DisplayTypeMode DisplayTypeMode { get; set; }
	}
}
