using System;

namespace AnalysisModel
{
	/// <summary>The property of a bush element: its stiffness in each of the six degrees of freedom and its material.</summary>
	[Serializable]
	public class PBush : IPBush
	{
		private double[] stiffness = new double[6];

		public int Id { get; set; }

		public int ID { get { return Id; } set { Id = value; } }

		public int MatId { get; set; }

		public double GetStiffness(int dof)
		{
			return stiffness[dof];
		}

		public void SetStiffness(int dof, double value)
		{
			stiffness[dof] = value;
		}

		public void Set(int dof, double value)
		{
			stiffness[dof] = value;
		}

		public object Clone()
		{
			var copy = (PBush)MemberwiseClone();
			copy.stiffness = (double[])stiffness.Clone();
			return copy;
		}
	}
}
