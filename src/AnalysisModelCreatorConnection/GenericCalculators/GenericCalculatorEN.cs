namespace AnalysisModelCreatorConnection.GenericCalculators
{
	/// <summary>
	/// Rules of the fastener design of EN 1992-4 that the European checks and their report share.
	/// </summary>
	public static class GenericCalculatorEN
	{
		/// <summary>
		/// The steel shear resistance k_6·A·f_uk of a headed fastener is reduced by 0.8 when
		/// h_ef/d &lt; 5 and f_uk &gt; 500 MPa (lengths in m, stress in Pa).
		/// </summary>
		public static bool UseReductionForHeadedStudShearResistance(double heff, double diameter, double fu) =>
			heff < 5.0 * diameter && fu > 500e6;
	}
}
