namespace GALVENO.StructModel.Libraries.Material
{
	/// <summary>
	/// Kind of prestressing steel product.
	/// </summary>
	public enum PrestressSteelType
	{
		PlainRoundWire,
		IndentedWire,
		Strand,
		CompactedStrand,
		PlainRoundBar,
		RibbedBar,
	}
}
