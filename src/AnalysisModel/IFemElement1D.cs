using System.Collections.Generic;

namespace AnalysisModel
{
	/// <summary>
	/// A one-dimensional finite element (beam, rod): its begin and end node ids, local axes and
	/// physical type. The begin and end node are read under several names; all name the same two ids.
	/// </summary>
	public interface IFemElement1D : IAnalysisElemBase
	{
		FemElement1DType Type { get; set; }

		int Node1 { get; set; }

		int Node2 { get; set; }

		int BeginNode { get; set; }

		int EndNode { get; set; }

		int BeginNodeId { get; set; }

		int EndNodeId { get; set; }

		int BeginNodeNo { get; set; }

		int EndNodeNo { get; set; }

		int IdBeginNode { get; set; }

		int IdEndNode { get; set; }

		int Node1Id { get; set; }

		int Node2Id { get; set; }

		int NodeIId { get; set; }

		int NodeJId { get; set; }

		int NodeStart { get; set; }

		int NodeEnd { get; set; }

		int StartNodeId { get; set; }

		int NodeFromIndex { get; set; }

		int NodeToIndex { get; set; }

		IList<Node> Nodes { get; set; }

		double DirectionX { get; set; }

		double DirectionY { get; set; }

		double DirectionZ { get; set; }

		double WebPlaneX { get; set; }

		double WebPlaneY { get; set; }

		double WebPlaneZ { get; set; }

		int PhysicalTypeId { get; set; }

		int IdPhysicalType1D { get; set; }

		object PhysicalParameter { get; set; }

		int CrossSectionId { get; set; }

		double Length { get; set; }

		object Releases { get; set; }

		/// <summary>Id of the design member the element was made from.</summary>
		int MemberId { get; set; }

		int GetMemberID();

		int GetBeginNode();

		int GetEndNode();

		IList<int> GetNodeIdList();

		void SetNode1(int id);

		void SetNode2(int id);

		void SetLocalAxisZX(double value);

		void SetLocalAxisZY(double value);

		void SetLocalAxisZZ(double value);

		void SetPhysicalTypeId(int id);

		void SetStiffnessType(int id);

		void SetCrossSectionId(int id);

		void SetLength(double length);

		void SetReleases(object releases);
	}
}
