namespace SyneLin.Service.Steel.Calculations
{
	/// <summary>
	/// Inputs shared by the steel section checks: the yield strength, the partial factor and the
	/// fire design data.
	/// </summary>
	public class BasicSteelCheckData : ISteelCheckData
	{
		/// <summary>Yield strength fy.</summary>
		public double fy { get; set; }

		/// <summary>Partial factor gamma_M0 for the resistance of cross-sections.</summary>
		public double GammaM0 { get; set; }

		/// <summary>Fire design inputs.</summary>
		public FireDesignData FireDesignData { get; set; } = new FireDesignData();
	}
}
