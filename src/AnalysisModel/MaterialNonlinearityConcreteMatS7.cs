using System;
using System.Collections.Generic;

namespace AnalysisModel
{
	/// <summary>The nonlinear behaviour of concrete: the diagram kind, moduli, strains and strengths.</summary>
	[Serializable]
	public class MaterialNonlinearityConcreteMatS7 : ICloneable
	{
		public int MaterialId { get; set; }

		public int Material { get { return MaterialId; } set { MaterialId = value; } }

		public bool Active { get; set; }

		public bool IsDressed { get; set; }

		public bool UseTension { get; set; }

		public ConcreteDiagramType ConcreteDiagramType { get; set; }

		public ConcreteDiagramType DiagramType { get { return ConcreteDiagramType; } set { ConcreteDiagramType = value; } }

		public int TensionDiagramId { get; set; }

		public int DiagramTct { get { return TensionDiagramId; } set { TensionDiagramId = value; } }

		public double Ecm { get; set; }

		public double Eci { get { return Ecm; } set { Ecm = value; } }

		public double EpsC1 { get; set; }

		public double EpsC2 { get; set; }

		public double EpsCt { get; set; }

		public double EpsCu1 { get; set; }

		public double EpsCu2 { get; set; }

		public double Et { get; set; }

		public double Fc { get; set; }

		public double FcCr { get; set; }

		public double Fct { get; set; }

		public double FractureEnergy { get; set; }

		public object TensionStiffening { get; set; }

		public virtual object Clone()
		{
			return MemberwiseClone();
		}
	}
}
