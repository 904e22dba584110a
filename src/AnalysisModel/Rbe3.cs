using System;
using System.Collections.Generic;

namespace AnalysisModel
{
	/// <summary>An RBE3 element: a reference node and the weighted independent nodes it follows.</summary>
	[Serializable]
	public class Rbe3 : AnalysisElemBase, IRbe3
	{
		public int ReferenceNode { get; set; }

		public int DependentNode { get { return ReferenceNode; } set { ReferenceNode = value; } }

		public int ReferenceNodeId { get { return ReferenceNode; } set { ReferenceNode = value; } }

		public int MasterNode { get { return ReferenceNode; } set { ReferenceNode = value; } }

		public int MasterNodeId { get { return ReferenceNode; } set { ReferenceNode = value; } }

		public int IdMaster { get { return ReferenceNode; } set { ReferenceNode = value; } }

		public int IndependentNode { get { return ReferenceNode; } set { ReferenceNode = value; } }

		public int NodeId { get { return ReferenceNode; } set { ReferenceNode = value; } }

		public string ReferenceDofs { get; set; }

		public string DOF { get { return ReferenceDofs; } set { ReferenceDofs = value; } }

		public string Dofs { get { return ReferenceDofs; } set { ReferenceDofs = value; } }

		public string DependentDofs { get { return ReferenceDofs; } set { ReferenceDofs = value; } }

		public string Name { get; set; }

		public string PropertyName { get; set; }

		public IList<Rbe3Node> Slaves { get; private set; } = new List<Rbe3Node>();

		public IList<Rbe3Node> Nodes
		{
			get { return Slaves; }
		}

		public object Info { get; set; }

		public object Property { get; set; }

		public object Mass { get; set; }

		public object StructElementType { get; set; }

		public object TabelRigidityProperties { get; set; }

		public void AddIndependantNode(int nodeId, double weight, string dofs)
		{
			Slaves.Add(new Rbe3Node(nodeId, weight, dofs));
		}

		public void AddIndependentNode(int nodeId, double weight, string dofs)
		{
			Slaves.Add(new Rbe3Node(nodeId, weight, dofs));
		}

		public void AddNode(int nodeId, double weight, string dofs)
		{
			Slaves.Add(new Rbe3Node(nodeId, weight, dofs));
		}

		public void AddSlave(int nodeId, double weight, string dofs)
		{
			Slaves.Add(new Rbe3Node(nodeId, weight, dofs));
		}

		public void AddSlaveNode(int nodeId, double weight, string dofs)
		{
			Slaves.Add(new Rbe3Node(nodeId, weight, dofs));
		}

		public void AddToRBE(int nodeId, double weight, string dofs)
		{
			Slaves.Add(new Rbe3Node(nodeId, weight, dofs));
		}

		public void AddMaster(int nodeId)
		{
			ReferenceNode = nodeId;
		}

		public void SetDependentNode(int nodeId)
		{
			ReferenceNode = nodeId;
		}

		public override object Clone()
		{
			var copy = (Rbe3)base.Clone();
			copy.Slaves = new List<Rbe3Node>(Slaves);
			return copy;
		}
	}
}
