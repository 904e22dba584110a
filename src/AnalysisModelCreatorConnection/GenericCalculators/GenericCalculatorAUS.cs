namespace AnalysisModelCreatorConnection.GenericCalculators
{
	/// <summary>
	/// Rules of the anchor design of AS 5216 that the Australian checks and their report share.
	/// </summary>
	public static class GenericCalculatorAUS
	{
		/// <summary>
		/// Steel failure in shear: φ_Ms = f_yf/f_uf ≤ 0.8 for f_uf ≤ 800 MPa and f_yf/f_uf ≤ 0.8;
		/// otherwise φ_Ms = 2/3 (stresses in Pa).
		/// </summary>
		public static bool UseCalculatedSafetyFactorForAnchorShearResistance(double fyf, double fuf) =>
			fuf <= 800e6 && fyf <= 0.8 * fuf;
	}
}
