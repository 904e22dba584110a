using System;

namespace AnalysisModel
{
	/// <summary>A moment in a node of the finite element model (MX, MY, MZ) and its scalar value.</summary>
	[Serializable]
	public class MomentInNode : NodeLoadBase
	{
		public double MX { get { return X; } set { X = value; } }

		public double MY { get { return Y; } set { Y = value; } }

		public double MZ { get { return Z; } set { Z = value; } }

		public double Mx { get { return X; } set { X = value; } }

		public double My { get { return Y; } set { Y = value; } }

		public double Mz { get { return Z; } set { Z = value; } }

		public void SetMomentXGlobalSystem(double value)
		{
			X = value;
		}

		public void SetMomentYGlobalSystem(double value)
		{
			Y = value;
		}

		public void SetMomentZGlobalSystem(double value)
		{
			Z = value;
		}
	}
}
