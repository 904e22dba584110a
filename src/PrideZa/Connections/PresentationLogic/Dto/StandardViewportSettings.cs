using CI.GraphicModel;

namespace PrideZa.Connections.PresentationLogic.Dto
{
	/// <summary>
	/// A picture taken from one of the standard views of the scene.
	/// </summary>
	public record StandardViewportSettings : ViewportSettings
	{
		public StandardViewportSettings(ViewType viewType)
		{
			ViewType = viewType;
		}

		public ViewType ViewType { get; }
	}
}
