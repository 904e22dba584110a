using System;
using AnalysisModel;

namespace SyneLin.DRDesignCalculator.Result
{
	/// <summary>
	/// Tension-stiffening data of a reinforcement element: the state of the cracked tie the solver
	/// reached (crack width, slip, strains and stresses of bar and concrete).
	/// </summary>
	[Serializable]
	public class DataTensionStiffeningElement1D : DataElement1D
	{
		public DataTensionStiffeningElement1D(IFemElement1D element)
			: base(element)
		{
		}

		public float BarStress { get; set; }

		public float ConcreteStress { get; set; }

		public float CrackWidth { get; set; }

		public float CurvatureInTheElement { get; set; }

		public float EpsilonSrES { get; set; }

		public float FPeakRel { get; set; }

		public float Rotation { get; set; }

		public float ScalingFactor { get; set; }

		public float SigMax { get; set; }

		public float SlipOfTheBar { get; set; }

		/// <summary>Tension-stiffening model, as the number of a <see cref="CI.ServiceTypes.Concrete.StiffeningModel"/>.</summary>
		public int StiffeningModel { get; set; }

		public float StrainInTheBar { get; set; }

		public float TendonPitch { get; set; }

		public float TensionEffectFactor { get; set; }

		public float Wk { get; set; }

		public float tendonArea { get; set; }
	}
}
