using CI.Geometry3D;

namespace SyneLin.Connections.Model
{
	/// <summary>
	/// A cut recorded on a connected beam (kept in IConnectedBeam.Cuts): the plane the beam was cut
	/// by, and the parameters the GUI shows for it.
	/// </summary>
	public class Cut : ICut
	{
		/// <inheritdoc/>
		public Plane3D CuttingPlane { get; set; }

		/// <inheritdoc/>
		public ICutBeamByBeamParam Parameter { get; set; }
	}
}
