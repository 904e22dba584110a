namespace PrideZa.Structure.Presentation
{
	/// <summary>
	/// The concrete result value shown. Names shared with the check value types select the check
	/// legend; the deformation values replace it.
	/// </summary>
	public enum ConcretePresentationValueType
	{
		None,
		UtilRatio,
		SigC,
		CrackWidth,
		Deflection,
		DeformationMagnitude,
		DeformationX,
		DeformationY,
		DeformationZ,
	}
}
