using System.Collections.Generic;

namespace AnalysisModel
{
	/// <summary>
	/// A two-dimensional finite element (triangle or quadrilateral shell): the ids of its three or
	/// four corner nodes, read under several names (Node1..Node4, I/K/M/O, IdNode0..IdNode3 ...).
	/// </summary>
	public interface IFemElement2D : IAnalysisElemBase
	{
		int Node1 { get; set; }

		int I { get; set; }

		int I1Node { get; set; }

		int Node_i { get; set; }

		int IdNode0 { get; set; }

		int Node1Id { get; set; }

		int Point1 { get; set; }

		int WindowToRight { get; set; }

		int Node2 { get; set; }

		int K { get; set; }

		int JNode { get; set; }

		int Node_j { get; set; }

		int IdNode1 { get; set; }

		int Node2Id { get; set; }

		int Point2 { get; set; }

		int WindowToLeft { get; set; }

		int Node3 { get; set; }

		int M { get; set; }

		int MNode { get; set; }

		int Node_k { get; set; }

		int IdNode2 { get; set; }

		int Node3Id { get; set; }

		int Point3 { get; set; }

		int WindowToTop { get; set; }

		int Node4 { get; set; }

		int O { get; set; }

		int LNode { get; set; }

		int Node_l { get; set; }

		int IdNode3 { get; set; }

		int Node4Id { get; set; }

		int WindowToBottom { get; set; }

		/// <summary>Corner node ids in order.</summary>
		IList<int> Nodes { get; }

		IList<int> PointIndex { get; }

		ElementTopology Topology { get; }

		int NumberOfNodes { get; }

		bool HasNode4 { get; }

		bool IsQuad { get; }

		bool IsQuad4 { get; }

		bool IsQuadrilateral { get; }

		bool IsFourNodeElement { get; }

		double Area { get; set; }

		int ElementType { get; set; }

		int ElementNumber { get; set; }

		int Pid { get; set; }

		bool IsRelevantForMagnitude { get; set; }

		bool TypeAnalytical { get; set; }

		IList<int> StmLines { get; set; }

		bool IsTriangular();

		int GetNodeId(int index);

		int GetIdNodeInOrder(int index);

		int GetNodeIndex(int index);

		int IndexOfVertex(int nodeId);

		void SetNodeAt(int index, int nodeId);

		void SetNode1(int nodeId);

		void SetNode2(int nodeId);

		void SetNode3(int nodeId);

		void SetNode4(int nodeId);

		void SetTag(int tag);
	}
}
