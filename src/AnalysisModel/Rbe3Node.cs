using System;

namespace AnalysisModel
{
	/// <summary>An independent node of an RBE3 element: the node id, its weight and the degrees of freedom it takes.</summary>
	[Serializable]
	public class Rbe3Node
	{
		public Rbe3Node(int nodeId, double weight, string dofs)
		{
			NodeId = nodeId;
			Weight = weight;
			Dofs = dofs;
		}

		public int NodeId { get; set; }

		public double Weight { get; set; }

		public string Dofs { get; set; }
	}
}
