using CI.Geometry3D;
using System.Collections.Generic;

namespace PrideZa.BIM.Common
{
	/// <summary>
	/// A joint found by the joint sorter: the members meeting at one point and the plates, welds and fastener grids there.
	/// </summary>
	public class Joint
	{
		/// <summary>
		/// The point where the members meet.
		/// </summary>
		public Point3D Centroid { get; internal set; }

		/// <summary>
		/// Members whose axis ends at or runs through the joint.
		/// </summary>
		public List<Member> Members { get; } = new List<Member>();

		/// <summary>
		/// Members tied to the joint only through its welds or fastener grids (e.g. stiffeners).
		/// </summary>
		public List<Member> ConnectedMembers { get; } = new List<Member>();

		public List<Plate> Plates { get; } = new List<Plate>();

		public List<Weld> Welds { get; } = new List<Weld>();

		public List<FastenerGrid> FastenerGrids { get; } = new List<FastenerGrid>();

		/// <summary>
		/// Largest cross-section size of the members meeting here.
		/// </summary>
		internal double Size { get; set; }
	}
}
