using System;

namespace AnalysisModel
{
	/// <summary>
	/// A single point constraint of one node: the six degrees of freedom (0-2 displacements, 3-5
	/// rotations), 1 when fixed and 0 when free, for one load case.
	/// </summary>
	[Serializable]
	public class SinglePointConstraint : ISinglePointConstraint
	{
		private int[] components = new int[6];

		public SinglePointConstraint()
		{
		}

		public SinglePointConstraint(ISinglePointConstraint source)
		{
			Id = source.Id;
			Index = source.Index;
			NodeId = source.NodeId;
			LoadCaseId = source.LoadCaseId;
			SupportType = source.SupportType;
			for (int i = 0; i < components.Length; i++)
			{
				components[i] = source.GetComponent(i);
			}
		}

		public int Id { get; set; }

		/// <summary>Index of the layer (batch) the constraint belongs to, -1 for none.</summary>
		public int Index { get; set; }

		public int NodeId { get; set; }

		public int IdNode { get { return NodeId; } set { NodeId = value; } }

		public int LoadCaseId { get; set; }

		public int LoadCase { get { return LoadCaseId; } set { LoadCaseId = value; } }

		public SupportType SupportType { get; set; }

		public int Fz
		{
			get { return components[2]; }
		}

		/// <summary>Fixes all six degrees of freedom.</summary>
		public void Initialize()
		{
			for (int i = 0; i < components.Length; i++)
			{
				components[i] = 1;
			}
		}

		public void Init()
		{
			Initialize();
		}

		public int GetComponent(int dof)
		{
			return components[dof];
		}

		public void SetComponent(int dof, int value)
		{
			components[dof] = value;
		}

		public void SetValue(int dof, int value)
		{
			components[dof] = value;
		}

		public void SetRigidity(int dof, int value)
		{
			components[dof] = value;
		}

		public void SetDofConstraint(int dof, bool isFixed)
		{
			components[dof] = isFixed ? 1 : 0;
		}

		public void SetInfNumber(int id)
		{
			Id = id;
		}

		public void SetMaterial(int index)
		{
			Index = index;
		}

		public void SetNodeName(int nodeId)
		{
			NodeId = nodeId;
		}
	}
}
