using GALVENO.StructModel.Libraries.Material;
using SyneLin.Connections.Data;

namespace SyneLin.Connections.Model
{
	/// <summary>
	/// A weld of the connection model, joining the parts it is attached to.
	/// </summary>
	public interface IWeld : IConnectionPart
	{
		/// <summary>
		/// The welded parts.
		/// </summary>
		IWeldable[] ConnectedParts { get; set; }

		IWeldable[] GetConnectedParts();

		WeldTypeCode WeldType { get; set; }

		/// <summary>
		/// Throat thickness of the weld.
		/// </summary>
		double Size { get; set; }

		IMaterial Material { get; set; }

		IMaterial GetMaterial();

		/// <summary>
		/// Lines that place the weld.
		/// </summary>
		WeldGeometry Geometry { get; set; }

		WeldLinePlacemet Placement { get; set; }

		/// <summary>
		/// The repository that holds the weld.
		/// </summary>
		object Owner { get; set; }
	}
}
