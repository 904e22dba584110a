namespace GALVENO.Results
{
	/// <summary>
	/// A displacement component of a node: one of the axes, or the magnitude of the whole vector.
	/// </summary>
	public enum DisplacementVectorSum1D
	{
		Sum,
		X,
		Y,
		Z,
	}
}
