namespace CI.Analysis
{
	/// <summary>
	/// Internal forces of a member section: axial force N, shear forces Qy, Qz, torsion Mx and
	/// bending moments My, Mz.
	/// </summary>
	public interface IInternalForce
	{
		double N { get; set; }

		double Qy { get; set; }

		double Qz { get; set; }

		double Mx { get; set; }

		double My { get; set; }

		double Mz { get; set; }
	}
}
