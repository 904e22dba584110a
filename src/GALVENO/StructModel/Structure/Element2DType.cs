namespace GALVENO.StructModel.Structure
{
	/// <summary>Kind of a 2D element.</summary>
	public enum Element2DType
	{
		Element2DTypePlate,
		Membrane,
	}
}
