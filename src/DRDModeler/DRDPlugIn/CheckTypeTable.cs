namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// Check whose results a table or scene of the detail editor presents.
	/// </summary>
	public enum CheckTypeTable
	{
		Summary,
		UlsStrength,
		UlsDeflection,
		StressLimitation,
		CrackWidth,
		CheckDeflection,
		BondModel,
		SlsStress,
		SlsCrackWidth,
		Auxiliary,
	}
}
