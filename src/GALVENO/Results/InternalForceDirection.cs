namespace GALVENO.Results
{
	/// <summary>The coordinate system the internal forces of members are read in.</summary>
	public enum InternalForceDirection
	{
		/// <summary>The local system of the member, turned by its rotation (kappa) about its axis.</summary>
		LCSKappa,

		/// <summary>The global system.</summary>
		GCS,

		/// <summary>The local system of each finite element, as the solver gives them.</summary>
		Element,
	}
}
