namespace GALVENO.StructModel.Libraries.Material.SIA
{
	/// <summary>
	/// Surface of prestressing steel to SIA.
	/// </summary>
	public enum SurfaceCharacteristicTypeSIA
	{
		Plain,
		Indented,
		Ribbed,
	}
}
