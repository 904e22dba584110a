using System;
using System.Collections.Generic;
using System.Linq;

namespace AnalysisModel
{
	/// <summary>
	/// A two-dimensional finite element: three or four corner node ids (a fourth makes it a
	/// quadrilateral), area, material and the flags the model builders set.
	/// </summary>
	[Serializable]
	public class FemElement2D : AnalysisElemBase, IFemElement2D
	{
		private int[] nodes = new int[4];

		private int nodeCount;

		public int Node1 { get { return GetNodeId(0); } set { SetNodeAt(0, value); } }

		public int I { get { return GetNodeId(0); } set { SetNodeAt(0, value); } }

		public int I1Node { get { return GetNodeId(0); } set { SetNodeAt(0, value); } }

		public int Node_i { get { return GetNodeId(0); } set { SetNodeAt(0, value); } }

		public int IdNode0 { get { return GetNodeId(0); } set { SetNodeAt(0, value); } }

		public int Node1Id { get { return GetNodeId(0); } set { SetNodeAt(0, value); } }

		public int Point1 { get { return GetNodeId(0); } set { SetNodeAt(0, value); } }

		public int WindowToRight { get { return GetNodeId(0); } set { SetNodeAt(0, value); } }

		public int Node2 { get { return GetNodeId(1); } set { SetNodeAt(1, value); } }

		public int K { get { return GetNodeId(1); } set { SetNodeAt(1, value); } }

		public int JNode { get { return GetNodeId(1); } set { SetNodeAt(1, value); } }

		public int Node_j { get { return GetNodeId(1); } set { SetNodeAt(1, value); } }

		public int IdNode1 { get { return GetNodeId(1); } set { SetNodeAt(1, value); } }

		public int Node2Id { get { return GetNodeId(1); } set { SetNodeAt(1, value); } }

		public int Point2 { get { return GetNodeId(1); } set { SetNodeAt(1, value); } }

		public int WindowToLeft { get { return GetNodeId(1); } set { SetNodeAt(1, value); } }

		public int Node3 { get { return GetNodeId(2); } set { SetNodeAt(2, value); } }

		public int M { get { return GetNodeId(2); } set { SetNodeAt(2, value); } }

		public int MNode { get { return GetNodeId(2); } set { SetNodeAt(2, value); } }

		public int Node_k { get { return GetNodeId(2); } set { SetNodeAt(2, value); } }

		public int IdNode2 { get { return GetNodeId(2); } set { SetNodeAt(2, value); } }

		public int Node3Id { get { return GetNodeId(2); } set { SetNodeAt(2, value); } }

		public int Point3 { get { return GetNodeId(2); } set { SetNodeAt(2, value); } }

		public int WindowToTop { get { return GetNodeId(2); } set { SetNodeAt(2, value); } }

		public int Node4 { get { return GetNodeId(3); } set { SetNodeAt(3, value); } }

		public int O { get { return GetNodeId(3); } set { SetNodeAt(3, value); } }

		public int LNode { get { return GetNodeId(3); } set { SetNodeAt(3, value); } }

		public int Node_l { get { return GetNodeId(3); } set { SetNodeAt(3, value); } }

		public int IdNode3 { get { return GetNodeId(3); } set { SetNodeAt(3, value); } }

		public int Node4Id { get { return GetNodeId(3); } set { SetNodeAt(3, value); } }

		public int WindowToBottom { get { return GetNodeId(3); } set { SetNodeAt(3, value); } }

		public IList<int> Nodes
		{
			get { return nodes.Take(nodeCount).ToList(); }
		}

		public IList<int> PointIndex
		{
			get { return Nodes; }
		}

		public ElementTopology Topology
		{
			get { return new ElementTopology(Nodes); }
		}

		public int NumberOfNodes
		{
			get { return nodeCount; }
		}

		public bool HasNode4
		{
			get { return nodeCount == 4; }
		}

		/// <summary>
		/// True for a four-node element. Setting false makes it a triangle (a fourth node is dropped);
		/// setting true makes it a quadrilateral over the fourth node slot.
		/// </summary>
		public bool IsQuad
		{
			get { return HasNode4; }
			set { nodeCount = value ? 4 : Math.Min(nodeCount, 3); }
		}

		public bool IsQuad4
		{
			get { return HasNode4; }
		}

		public bool IsQuadrilateral
		{
			get { return HasNode4; }
		}

		public bool IsFourNodeElement
		{
			get { return HasNode4; }
		}

		public double Area { get; set; }

		public int ElementType { get; set; }

		public int ElementNumber
		{
			get { return Id; }
			set { Id = value; }
		}

		public int FemElementId
		{
			get { return Id; }
			set { Id = value; }
		}

		public int Pid { get; set; }

		public bool IsRelevantForMagnitude { get; set; } = true;

		public bool TypeAnalytical { get; set; }

		public IList<int> StmLines { get; set; } = new List<int>();

		public bool IsActive { get; set; }

		public bool IsCoveringElement { get; set; }

		public bool IsSelected { get; set; }

		public bool IsSurfaceReinforcment { get; set; }

		public object MaterialData { get; set; }

		public int MaterialIndex { get; set; }

		public int NumThicknessControlPoints { get; set; }

		public int OrientationNode { get; set; }

		public int PartId { get; set; }

		public double SlabThickness { get; set; }

		public bool IsTriangular()
		{
			return nodeCount == 3;
		}

		public int GetNodeId(int index)
		{
			return nodes[index];
		}

		public int GetIdNodeInOrder(int index)
		{
			return nodes[index];
		}

		public int GetNodeIndex(int index)
		{
			return nodes[index];
		}

		public IList<int> GetFemNodes()
		{
			return Nodes;
		}

		/// <summary>Position of the node among the corners, -1 when it is not one of them.</summary>
		public int IndexOfVertex(int nodeId)
		{
			return Nodes.IndexOf(nodeId);
		}

		public void SetNodeAt(int index, int nodeId)
		{
			nodes[index] = nodeId;
			nodeCount = Math.Max(nodeCount, index + 1);
		}

		public void SetNode1(int nodeId)
		{
			SetNodeAt(0, nodeId);
		}

		public void SetNode2(int nodeId)
		{
			SetNodeAt(1, nodeId);
		}

		public void SetNode3(int nodeId)
		{
			SetNodeAt(2, nodeId);
		}

		public void SetNode4(int nodeId)
		{
			SetNodeAt(3, nodeId);
		}

		public override object Clone()
		{
			var copy = (FemElement2D)base.Clone();
			copy.nodes = (int[])nodes.Clone();
			copy.StmLines = new List<int>(StmLines);
			return copy;
		}
	}
}
