namespace AnalysisModelCreatorConnection.GenericCalculators
{
	/// <summary>
	/// Rules of the anchor design the Indian checks and their report share: the anchor resistances
	/// on the characteristic cube strength f_ck.
	/// </summary>
	public static class GenericCalculatorIS
	{
		/// <summary>
		/// k_1 of N_Rk,c^0 = k_1·√f_ck·h_ef^1.5 on the cube strength: 7.2 in cracked, 10.1 in
		/// non-cracked concrete.
		/// </summary>
		public static double GetCoefficientForNrkc0(bool crackedConcrete) => crackedConcrete ? 7.2 : 10.1;

		/// <summary>
		/// k_1 of V_Rk,c^0 = k_1·d^α·h_ef^β·√f_ck·c_1^1.5 on the cube strength: 1.7 in cracked, 2.4 in
		/// non-cracked concrete.
		/// </summary>
		public static double GetCoefficientForVrkc0(bool crackedConcrete) => crackedConcrete ? 1.7 : 2.4;

		/// <summary>
		/// ψ_M,N = 1 when c' &lt; 1.5·h_ef, when N_c''/N_Ld &lt; 0.8 or when z/h_ef ≥ 1.5.
		/// </summary>
		public static bool ShouldBeFactorPsiMNConsideredAsOne(double caMin, double heff, double compressionForce, double tensionForce, double leverArm) =>
			caMin < 1.5 * heff || compressionForce < 0.8 * tensionForce || leverArm >= 1.5 * heff;

		/// <summary>
		/// Steel failure in shear: γ_Ms = 1.0/(f_y/f_u) ≥ 1.25 for f_u ≤ 800 MPa and f_y/f_u ≤ 0.8;
		/// otherwise the fixed γ_Ms (stresses in Pa).
		/// </summary>
		public static bool UseCalculatedSafetyFactorForAnchorShearResistance(double fy, double fu) =>
			fu <= 800e6 && fy <= 0.8 * fu;
	}
}
