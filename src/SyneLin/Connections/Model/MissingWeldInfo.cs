using SyneLin.Connections.Data;

namespace SyneLin.Connections.Model
{
	/// <summary>
	/// A weld found missing between two touching plates: which plates, which of their edges or surfaces
	/// it runs along, and the weld proposed for it.
	/// </summary>
	public class MissingWeldInfo
	{
		/// <summary>Plate whose edge is welded.</summary>
		public IPlate EdgePlate { get; set; }

		/// <summary>Plate whose surface takes the weld.</summary>
		public IPlate SurfacePlate { get; set; }

		/// <summary>1-based edge index on EdgePlate; 0 when not known.</summary>
		public int EdgeIndex { get; set; }

		/// <summary>1-based surface index on SurfacePlate; 0 when not known.</summary>
		public int SurfaceIndex { get; set; }

		public IPlate StartPlate { get; set; }

		public IPlate EndPlate { get; set; }

		public int StartPlateOrder { get; set; }

		public int EndPlateOrder { get; set; }

		public IPlate Plate { get; set; }

		public IPlate ConnectedPlate { get; set; }

		public int WeldMesh { get; set; }

		public int WeldEnginerringSimplified { get; set; }

		public double WeldThickness { get; set; }

		public double WeldSize { get; set; }

		public double ErrorValue { get; set; }

		public WeldTypeCode WeldTypeCode { get; set; }

		public WeldTypeCode WeldType { get; set; }

		public bool IsBaseBeam { get; set; }

		public bool IsHollow_OrUncoiledSection { get; set; }
	}
}
