namespace GALVENO.StructModel.Libraries.Material
{
	/// <summary>
	/// Surface of prestressing steel.
	/// </summary>
	public enum SurfaceCharacteristicType
	{
		Plain,
		Indented,
		Ribbed,
	}
}
