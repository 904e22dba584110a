using System;

namespace AnalysisModel
{
	/// <summary>The bond between a reinforcement and the concrete: the properties its bond elements share.</summary>
	[Serializable]
	public class ConcreteReinforcementBond : AnalysisElemBase, IConcreteReinforcementBond
	{
		public static ConcreteReinforcementBond Empty()
		{
			return new ConcreteReinforcementBond();
		}

		public double Area { get; set; }

		public double AreaCommonEccentricity { get; set; }

		public double BondModulus { get; set; }

		public double BondStrength { get; set; }

		public double Diameter { get; set; }

		public double HardeningRatio { get; set; }

		public double SlipLimit { get; set; }

		public double Stiffness { get; set; }

		public double X { get; set; }

		public double Y { get; set; }

		public double Z { get; set; }

		public double bAct { get; set; }

		public double fOff { get; set; }

		public double gm { get; set; }

		public double meanSpacingCr { get; set; }

		public double tFac { get; set; }

		public double tOff { get; set; }

		public bool TensionStiffening { get; set; }

		public bool UseRawER0Logarithmic { get; set; }

		public bool eBond { get; set; }
	}
}
