using System.Collections.Generic;
using CI.Geometry3D;

namespace PrideZa.Structure.Results
{
	/// <summary>
	/// The system of a FEM node of a member and the mesh nodes that move with it: a deformation of
	/// the node moves and rotates Matrix, and the nodes in NodeIds follow it.
	/// </summary>
	public class TransformationNodes
	{
		/// <summary>The FEM node whose deformation drives the nodes.</summary>
		public int NodeId { get; set; }

		/// <summary>The undeformed system of the node.</summary>
		public IMatrix44 Matrix { get; set; }

		/// <summary>The mesh nodes placed in Matrix.</summary>
		public IList<int> NodeIds { get; set; } = new List<int>();
	}
}
