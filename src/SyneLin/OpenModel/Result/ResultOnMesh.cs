using System.Collections.Generic;

namespace SyneLin.OpenModel.Result
{
	/// <summary>
	/// A result drawn on the mesh: node coordinates with one value a node, the elements of each plate
	/// (node indexes into Nodes) and the node displacements.
	/// </summary>
	public class ResultOnMesh
	{
		public List<double[]> Nodes { get; set; } = new List<double[]>();

		public List<double> Value { get; set; } = new List<double>();

		public List<PlateElements> PlatesElement { get; set; } = new List<PlateElements>();

		public List<double[]> Displacement { get; set; } = new List<double[]>();
	}
}
