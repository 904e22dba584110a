using System;

namespace AnalysisModel
{
	/// <summary>A force in a node of the finite element model (FX, FY, FZ) and its scalar value.</summary>
	[Serializable]
	public class ForceInNode : NodeLoadBase
	{
		public double FX { get { return X; } set { X = value; } }

		public double FY { get { return Y; } set { Y = value; } }

		public double FZ { get { return Z; } set { Z = value; } }

		public double Fx { get { return X; } set { X = value; } }

		public double Fy { get { return Y; } set { Y = value; } }

		public double Fz { get { return Z; } set { Z = value; } }

		public double F1 { get { return X; } set { X = value; } }

		public double F2 { get { return Y; } set { Y = value; } }

		public double F3 { get { return Z; } set { Z = value; } }

		public double ForceX { get { return X; } set { X = value; } }

		public double ForceY { get { return Y; } set { Y = value; } }

		public double ForceZ { get { return Z; } set { Z = value; } }

		public void SetForceXGlobalSystem(double value)
		{
			X = value;
		}

		public void SetForceYGlobalSystem(double value)
		{
			Y = value;
		}

		public void SetForceZGlobalSystem(double value)
		{
			Z = value;
		}

		public int GlobalNode { get { return NodeId; } set { NodeId = value; } }

		public int NodeFi { get { return NodeId; } set { NodeId = value; } }

		public int NodeIndex { get { return NodeId; } set { NodeId = value; } }

		public int CoordIndex { get { return NodeId; } set { NodeId = value; } }

		public int Name { get { return NodeId; } set { NodeId = value; } }

		public int GetId()
		{
			return NodeId;
		}

		public double Force { get { return Value; } set { Value = value; } }

		public double ForceValue { get { return Value; } set { Value = value; } }

		public double ForceFi { get { return Value; } set { Value = value; } }

		public double FN { get { return Value; } set { Value = value; } }

		public double N { get { return Value; } set { Value = value; } }

		public double InfluenceValue { get { return Value; } set { Value = value; } }

		public double Coefficient { get { return Value; } set { Value = value; } }

		/// <summary>The area (tributary share) the node carries.</summary>
		public double Area { get; set; }

		public double MyYield { get; set; }

		public bool IsAbove(double tolerance)
		{
			return IsNonZero(tolerance);
		}
	}
}
