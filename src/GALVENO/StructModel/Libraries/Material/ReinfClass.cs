namespace GALVENO.StructModel.Libraries.Material
{
	/// <summary>
	/// Ductility class of reinforcement.
	/// </summary>
	public enum ReinfClass
	{
		A,
		B,
		C,
	}
}
