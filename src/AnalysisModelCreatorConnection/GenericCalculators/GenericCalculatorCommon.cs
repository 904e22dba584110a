using System;

namespace AnalysisModelCreatorConnection.GenericCalculators
{
	/// <summary>
	/// Calculations shared by the design codes of the connection checks.
	/// </summary>
	public static class GenericCalculatorCommon
	{
		/// <summary>
		/// A length in inches in meters (1 in = 0.0254 m).
		/// </summary>
		public static double InchesToMeters(double inches) => inches * 0.0254;

		/// <summary>
		/// Diameter d_e of the connector reduced by its thread, worked back from the tensile area:
		/// A_s = π·d_e²/4.
		/// </summary>
		public static double GetConnectorDiameterReducedByThread(double tensileArea) => Math.Sqrt(4.0 * tensileArea / Math.PI);
	}
}
