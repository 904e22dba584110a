namespace SyneLin.Connections.Commands
{
	/// <summary>
	/// What a plate is cut against.
	/// </summary>
	internal enum CutBy
	{
		/// <summary>
		/// Cut by Plate, usualy main plate
		/// </summary>
		Plate,

		/// <summary>
		/// Cut by connected beam (CSS)
		/// </summary>
		Beam,

		/// <summary>
		/// Cut by work plane (origin point with normal)
		/// </summary>
		WorkPlane
	}
}
