using System;
using System.Collections.Generic;
using AnalysisModel;

namespace SyneLin.DRDesignCalculator.Result
{
	/// <summary>
	/// Bond data of a reinforcement or tendon element: the bond-slip law the solver used and the
	/// bond state it reached.
	/// </summary>
	[Serializable]
	public class DataBondElement1D : DataElement1D
	{
		private readonly List<double> parameters = new List<double>();

		public DataBondElement1D(IFemElement1D element)
			: base(element)
		{
		}

		/// <summary>Parameters of the bond-slip law in the solver's order (stress, slip, ... pairs).</summary>
		public IList<double> Parameters => parameters;

		public double GetParameter(int index)
		{
			return parameters[index];
		}

		public double GetBondParameter(int index)
		{
			return GetParameter(index);
		}

		/// <summary>Slope of the bond-slip law at its state point <paramref name="index"/>: stress over slip of the point.</summary>
		public double GetStateSlope(int index)
		{
			return parameters[index] / parameters[index + 1];
		}

		public float BondStrength { get; set; }

		public float BondSlip { get; set; }

		public float MaximumBondStress { get; set; }

		public float BondLimitSlip { get; set; }

		public float BondProperty { get; set; }

		public float BetS { get; set; }

		public float Ssr { get; set; }

		public float StrainE { get; set; }

		public float StrainEsm { get; set; }

		public float Tau { get; set; }

		public float EModulus { get; set; }

		public float EpsMax { get; set; }

		public float FPeakRel { get; set; }

		public float Fbd { get; set; }

		public float Gb { get; set; }

		public float MinEpsilonS { get; set; }

		public float MinSigmaPS { get; set; }

		public float SigmaPS { get; set; }

		public float Rf { get; set; }

		public float SigMax { get; set; }

		public float TendonPitch { get; set; }

		public float Wk { get; set; }

		public float tendonArea { get; set; }
	}
}
