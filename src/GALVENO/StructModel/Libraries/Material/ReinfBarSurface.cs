namespace GALVENO.StructModel.Libraries.Material
{
	/// <summary>
	/// Surface of reinforcing bars.
	/// </summary>
	public enum ReinfBarSurface
	{
		Smooth,
		Ribbed,
	}
}
