namespace SyneLin.Service.Steel.Calculations
{
	/// <summary>
	/// Fire design inputs of a steel check (EN 1993-1-2): the exposure of the member and the
	/// partial factor for fire.
	/// </summary>
	public class FireDesignData
	{
		/// <summary>How the member is exposed to the fire.</summary>
		public FireExposionType FireExposion { get; set; }

		/// <summary>Partial factor gamma_M,fi for the fire situation.</summary>
		public double GammaMfi { get; set; }
	}
}
