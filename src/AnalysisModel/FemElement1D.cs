using System;
using System.Collections.Generic;

namespace AnalysisModel
{
	/// <summary>A one-dimensional finite element: begin and end node ids, local axes, physical type.</summary>
	[Serializable]
	public class FemElement1D : AnalysisElemBase, IFemElement1D
	{
		public FemElement1D()
		{
		}

		public FemElement1D(FemElement1DType type)
		{
			Type = type;
		}

		public FemElement1DType Type { get; set; }

		public int Node1 { get; set; }

		public int Node2 { get; set; }

		public int BeginNode { get { return Node1; } set { Node1 = value; } }

		public int EndNode { get { return Node2; } set { Node2 = value; } }

		public int BeginNodeId { get { return Node1; } set { Node1 = value; } }

		public int EndNodeId { get { return Node2; } set { Node2 = value; } }

		public int BeginNodeNo { get { return Node1; } set { Node1 = value; } }

		public int EndNodeNo { get { return Node2; } set { Node2 = value; } }

		public int IdBeginNode { get { return Node1; } set { Node1 = value; } }

		public int IdEndNode { get { return Node2; } set { Node2 = value; } }

		public int Node1Id { get { return Node1; } set { Node1 = value; } }

		public int Node2Id { get { return Node2; } set { Node2 = value; } }

		public int NodeIId { get { return Node1; } set { Node1 = value; } }

		public int NodeJId { get { return Node2; } set { Node2 = value; } }

		public int NodeStart { get { return Node1; } set { Node1 = value; } }

		public int NodeEnd { get { return Node2; } set { Node2 = value; } }

		public int StartNodeId { get { return Node1; } set { Node1 = value; } }

		public int NodeFromIndex { get { return Node1; } set { Node1 = value; } }

		public int NodeToIndex { get { return Node2; } set { Node2 = value; } }

		public IList<Node> Nodes { get; set; } = new List<Node>();

		public double DirectionX { get; set; }

		public double DirectionY { get; set; }

		public double DirectionZ { get; set; }

		/// <summary>The local z axis (the web plane) of the element.</summary>
		public double WebPlaneX { get; set; }

		public double WebPlaneY { get; set; }

		public double WebPlaneZ { get; set; }

		public int PhysicalTypeId { get; set; }

		public int PhysicalType { get { return PhysicalTypeId; } set { PhysicalTypeId = value; } }

		public int IdPhysicalType1D { get { return PhysicalTypeId; } set { PhysicalTypeId = value; } }

		public object PhysicalParameter { get; set; }

		public int CrossSectionId { get; set; }

		public double Length { get; set; }

		public object Releases { get; set; }

		public object Lcs { get; set; }

		public int MemberId { get; set; }

		public int GetMemberID()
		{
			return MemberId;
		}

		public int GetBeginNode()
		{
			return Node1;
		}

		public int GetEndNode()
		{
			return Node2;
		}

		public IList<int> GetNodeIdList()
		{
			return new List<int> { Node1, Node2 };
		}

		public void SetNode1(int id)
		{
			Node1 = id;
		}

		public void SetNode2(int id)
		{
			Node2 = id;
		}

		public void SetLocalAxisZX(double value)
		{
			WebPlaneX = value;
		}

		public void SetLocalAxisZY(double value)
		{
			WebPlaneY = value;
		}

		public void SetLocalAxisZZ(double value)
		{
			WebPlaneZ = value;
		}

		public void SetPhysicalTypeId(int id)
		{
			PhysicalTypeId = id;
		}

		public void SetStiffnessType(int id)
		{
			PhysicalTypeId = id;
		}

		public void SetCrossSectionId(int id)
		{
			CrossSectionId = id;
		}

		public void SetLength(double length)
		{
			Length = length;
		}

		public void SetReleases(object releases)
		{
			Releases = releases;
		}

		public override object Clone()
		{
			var copy = (FemElement1D)base.Clone();
			copy.Nodes = new List<Node>(Nodes);
			return copy;
		}
	}
}
