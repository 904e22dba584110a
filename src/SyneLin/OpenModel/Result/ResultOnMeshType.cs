namespace SyneLin.OpenModel.Result
{
	/// <summary>
	/// Result shown on the mesh; the values are the ids of the matching scene presentations.
	/// </summary>
	public enum ResultOnMeshType
	{
		/// <summary>Equivalent plastic strain</summary>
		EqStrain = 22,
		/// <summary>Equivalent plastic strain, checked</summary>
		EqStrainCheck,
		/// <summary>Von Mises stress</summary>
		EqStress,
		/// <summary>Von Mises stress, checked</summary>
		EqStressCheck,
	}
}
