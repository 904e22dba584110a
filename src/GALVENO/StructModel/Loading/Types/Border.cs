namespace GALVENO.StructModel.Loading.Types
{
	/// <summary>
	/// The edge of a loaded item a load is set against.
	/// </summary>
	public enum Border
	{
		None,
		Top,
		Bottom,
		Right,
		Left,
	}
}
