namespace DRDModeler.Data
{
	/// <summary>
	/// Kind of a serviceability (SLS) check of a detail.
	/// </summary>
	public enum CheckSLSType
	{
		NotDefined,
		CheckStress,
		CrackWidth,
		Deflection,
	}
}
