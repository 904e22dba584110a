using System;
using System.Collections.Generic;
using System.Linq;

namespace AnalysisModel
{
	/// <summary>A polygonal two-dimensional finite element: a centre node and its vertex nodes.</summary>
	[Serializable]
	public class FemElement2DPoly : AnalysisElemBase, IFemElement2DPoly
	{
		public Node NodeCenter { get; set; }

		public int CenterNodeId
		{
			get { return NodeCenter.Id; }
		}

		public int CentralNodeIndex
		{
			get { return NodeCenter.Id; }
		}

		public IList<int> Nodes
		{
			get { return new[] { NodeCenter.Id }.Concat(VertexIds).ToList(); }
		}

		public IList<int> PointIndex
		{
			get { return Nodes; }
		}

		public IList<int> VertexIds { get; set; } = new List<int>();

		public IList<int> VertexIndices
		{
			get { return VertexIds; }
		}

		public IList<int> VerticeIds
		{
			get { return VertexIds; }
		}

		public int Pid { get; set; }

		public override object Clone()
		{
			var copy = (FemElement2DPoly)base.Clone();
			copy.VertexIds = new List<int>(VertexIds);
			return copy;
		}
	}
}
