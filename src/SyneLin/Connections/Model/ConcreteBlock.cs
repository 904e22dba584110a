using CI.Geometry3D;
using GALVENO.StructModel.Libraries.Material;
using SyneLin.Connections.Data;

namespace SyneLin.Connections.Model
{
	/// <summary>
	/// A concrete block (foundation) of the connection model: its outline in global coordinates
	/// (the face the base plate bears on), its LCS with the origin on that face and the Z axis normal
	/// to it, its depth along that axis, its concrete material and the side of the base plate it
	/// stands on.
	/// The repository makes an empty one; the connector-grid command sizes and places it.
	/// </summary>
	public class ConcreteBlock : ConnectionPartBase, IConcreteBlock
	{
		private PlateSideCode plateSide;

		/// <summary>
		/// An empty block: an outline with no segment for the caller to fill, the identity LCS.
		/// </summary>
		public ConcreteBlock()
		{
			Geometry = new Region3D(new PolyLine3D());
			LCS = new Matrix44();
		}

		/// <summary>
		/// The repository that holds the block.
		/// </summary>
		public object Owner { get; set; }

		/// <summary>
		/// Concrete of the block.
		/// </summary>
		public IMaterial Material { get; set; }

		/// <summary>
		/// Outline of the block in global coordinates.
		/// </summary>
		public IRegion3D Geometry { get; set; }

		/// <summary>
		/// Local coordinate system of the block: origin on the outline's face, Z axis normal to it.
		/// </summary>
		public IMatrix44 LCS { get; set; }

		/// <summary>
		/// Depth of the block, perpendicular to its outline.
		/// </summary>
		public double Depth { get; set; }

		/// <summary>
		/// Records the side of the base plate the block stands on (upper or lower face).
		/// </summary>
		public void SetPlateSide(PlateSideCode plateSide)
		{
			this.plateSide = plateSide;
		}

		/// <summary>
		/// The side of the base plate the block stands on, as recorded by <see cref="SetPlateSide"/>.
		/// </summary>
		public PlateSideCode GetPlateSideCode() => plateSide;
	}
}
