namespace SyneLin.Service.Steel.Calculations.SIA2632003
{
	/// <summary>
	/// Inputs of the steel checks to SIA 263:2003: the yield strength and the resistance factor.
	/// </summary>
	public class SIA263CheckInputData : ISteelCheckData
	{
		/// <summary>Yield strength fy.</summary>
		public double fy { get; set; }

		/// <summary>Resistance factor gamma_M1.</summary>
		public double GammaM1 { get; set; }
	}
}
