namespace GALVENO.Results
{
	/// <summary>
	/// An internal force of a 1D member, in the order the solver stores them: N, Qy, Qz, Mx, My, Mz.
	/// </summary>
	public enum InternalForces1D
	{
		N,
		Qy,
		Qz,
		Mx,
		My,
		Mz,
	}
}
