using System;

namespace AnalysisModel
{
	/// <summary>The property of shell elements (thickness, material, stiffness corrections).</summary>
	[Serializable]
	public class Pshell : AnalysisElemBase
	{
		public double Cb { get; set; }

		public double Cm { get; set; }

		public double ShearFactor { get; set; }

		public double StiffnessCorrectionCoef { get; set; }

		public double Thickness { get; set; }

		public int Mid { get; set; }

		public int Mid2 { get; set; }

		public object Material { get; set; }

		public object MaterialMembrane { get; set; }

		public double T { get { return Thickness; } set { Thickness = value; } }

		public int Pid { get { return Id; } set { Id = value; } }
	}
}
