using System;
using CI.Geometry3D;

namespace AnalysisModel
{
	/// <summary>
	/// A load (force or moment) in one node of the finite element model for one load case: its
	/// three components, the node and load case ids, and a scalar value (a magnitude or a weight
	/// used when loads are spread over nodes).
	/// </summary>
	[Serializable]
	public abstract class NodeLoadBase : ICloneable
	{
		public int Id { get; set; }

		public int Index { get; set; }

		public int NodeId { get; set; }

		public int Node { get { return NodeId; } set { NodeId = value; } }

		public int LoadCaseId { get; set; }

		public int LoadCase { get { return LoadCaseId; } set { LoadCaseId = value; } }

		public int SolverLoadCase { get { return LoadCaseId; } set { LoadCaseId = value; } }

		public int SolverLoadCaseId { get { return LoadCaseId; } set { LoadCaseId = value; } }

		/// <summary>Components in the global x, y and z directions.</summary>
		public NodeValues Values { get; set; } = new NodeValues();

		public double X { get { return Values.Value0; } set { Values.Value0 = value; } }

		public double Y { get { return Values.Value1; } set { Values.Value1 = value; } }

		public double Z { get { return Values.Value2; } set { Values.Value2 = value; } }

		public double Value { get; set; }

		public Vector3D Direction { get; set; }

		public string Desc { get; set; }

		public int ReportPoint { get; set; }

		/// <summary>Name of the member the load belongs to.</summary>
		public string Member { get; set; }

		public void ConnectToMember(string memberName)
		{
			Member = memberName;
		}

		public void SetInNode(int nodeId)
		{
			NodeId = nodeId;
		}

		public void SetLoadCase(SolverLoadCase loadCase)
		{
			LoadCaseId = loadCase.Id;
		}

		public int GetKey()
		{
			return LoadCaseId;
		}

		public void SetKey(int loadCaseId)
		{
			LoadCaseId = loadCaseId;
		}

		public bool IsNonZero(double tolerance)
		{
			return Math.Abs(X) > tolerance || Math.Abs(Y) > tolerance || Math.Abs(Z) > tolerance;
		}

		public bool IsNotZero(double tolerance)
		{
			return IsNonZero(tolerance);
		}

		public bool IsOrigin(double tolerance)
		{
			return !IsNonZero(tolerance);
		}

		/// <summary>Sets components smaller than the tolerance to zero; true when some component is left.</summary>
		public bool Roundoff(double tolerance)
		{
			if (Math.Abs(X) <= tolerance) X = 0d;
			if (Math.Abs(Y) <= tolerance) Y = 0d;
			if (Math.Abs(Z) <= tolerance) Z = 0d;
			return IsNonZero(tolerance);
		}

		public virtual object Clone()
		{
			var copy = (NodeLoadBase)MemberwiseClone();
			copy.Values = new NodeValues { Value0 = X, Value1 = Y, Value2 = Z };
			return copy;
		}
	}
}
