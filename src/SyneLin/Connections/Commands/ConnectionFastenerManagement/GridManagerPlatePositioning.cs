using SyneLin.OpenModel;

namespace SyneLin.Connections.Commands.ConnectionFastenerManagement
{
	/// <summary>
	/// Selected positioning in the manager
	/// </summary>
	public class GridManagerPlatePositioning
	{
		public bool MoveTopBolts { get; set; }
		public bool MoveBotBolts { get; set; }
		public bool MoveVerticalPlates { get; set; }
		public ConnectedPlateType SelectedColPosition { get; set; }

		/// <summary>
		/// ID of the main plate
		/// </summary>
		public int MainPlateId { get; set; }
	}
}
