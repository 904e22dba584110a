namespace GALVENO.Results
{
	/// <summary>The coordinate system the deformations are read in.</summary>
	public enum DeformationDirection
	{
		/// <summary>The local system of the member.</summary>
		LCS,

		/// <summary>The global system.</summary>
		GCS,

		/// <summary>The global axes in the solver's order Y, Z, X.</summary>
		GlobalYZX,
	}
}
