using System.Collections.Generic;

namespace AnalysisModel
{
	/// <summary>
	/// An RBE3 element: the motion of its reference node is the weighted average of the motion of
	/// its independent nodes. The reference node and its degrees of freedom are read under several
	/// names.
	/// </summary>
	public interface IRbe3 : IAnalysisElemBase
	{
		int ReferenceNode { get; set; }

		int DependentNode { get; set; }

		int ReferenceNodeId { get; set; }

		int MasterNode { get; set; }

		int MasterNodeId { get; set; }

		int IdMaster { get; set; }

		int IndependentNode { get; set; }

		int NodeId { get; set; }

		string ReferenceDofs { get; set; }

		string DOF { get; set; }

		string Dofs { get; set; }

		string DependentDofs { get; set; }

		string Name { get; set; }

		string PropertyName { get; set; }

		int Tag { get; set; }

		/// <summary>The independent nodes with their weights.</summary>
		IList<Rbe3Node> Slaves { get; }

		IList<Rbe3Node> Nodes { get; }

		object Info { get; set; }

		object Property { get; set; }

		object Mass { get; set; }

		object StructElementType { get; set; }

		object TabelRigidityProperties { get; set; }

		void AddIndependantNode(int nodeId, double weight, string dofs);

		void AddIndependentNode(int nodeId, double weight, string dofs);

		void AddNode(int nodeId, double weight, string dofs);

		void AddSlave(int nodeId, double weight, string dofs);

		void AddSlaveNode(int nodeId, double weight, string dofs);

		void AddToRBE(int nodeId, double weight, string dofs);

		void AddMaster(int nodeId);

		void SetDependentNode(int nodeId);

		void SetTag(int tag);
	}
}
