namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// Support of the four edges of a two-way slab (C clamped, S simply supported).
	/// </summary>
	public enum TwoWaySlabType
	{
		TwoWaySlabCCCC,
		TwoWaySlabSSCC,
		TwoWaySlabCCSS,
		TwoWaySlabSSSC,
		TwoWaySlabSSSS,
	}
}
