using System.Collections.Generic;

namespace AnalysisModel
{
	/// <summary>
	/// A polygonal two-dimensional finite element: a centre node and the vertex nodes around it.
	/// </summary>
	public interface IFemElement2DPoly : IAnalysisElemBase
	{
		Node NodeCenter { get; set; }

		/// <summary>Id of the centre node.</summary>
		int CenterNodeId { get; }

		/// <summary>Id of the centre node (the same as CenterNodeId).</summary>
		int CentralNodeIndex { get; }

		/// <summary>The centre node id first, then the vertex node ids.</summary>
		IList<int> Nodes { get; }

		IList<int> PointIndex { get; }

		/// <summary>Vertex node ids around the centre.</summary>
		IList<int> VertexIds { get; set; }

		IList<int> VertexIndices { get; }

		IList<int> VerticeIds { get; }

		int Pid { get; set; }
	}
}
