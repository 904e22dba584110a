using System;
using System.Collections.Generic;

namespace AnalysisModel
{
	/// <summary>The nonlinear behaviour of a material: its stress-strain diagram and its strain limits.</summary>
	[Serializable]
	public class MaterialNonlinearity : IMaterialNonlinearity
	{
		public int MaterialId { get; set; }

		public int Material { get { return MaterialId; } set { MaterialId = value; } }

		public void SetMaterialId(int value)
		{
			MaterialId = value;
		}

		public int DiagramId { get; set; }

		public int Diagram { get { return DiagramId; } set { DiagramId = value; } }

		public int MaterialDiagramId { get { return DiagramId; } set { DiagramId = value; } }

		public void SetPolygonId(int value)
		{
			DiagramId = value;
		}

		public bool Active { get; set; }

		public bool IsDressed { get; set; }

		public double FMax { get; set; }

		public double ExtremeStrain { get { return FMax; } set { FMax = value; } }

		public void SetUlt_Max(double value)
		{
			FMax = value;
		}

		public double FMin { get; set; }

		public double UltimateStrain { get { return FMin; } set { FMin = value; } }

		public void SetUlt_Min(double value)
		{
			FMin = value;
		}

		public double Epsu { get; set; }

		public double Epsy { get; set; }

		public bool MaterialIsSetStressResistanceToZero { get; set; }

		public bool SecondFailure { get; set; }

		public void SetSecondFailure(bool value)
		{
			SecondFailure = value;
		}

		public virtual object Clone()
		{
			return MemberwiseClone();
		}
	}
}
