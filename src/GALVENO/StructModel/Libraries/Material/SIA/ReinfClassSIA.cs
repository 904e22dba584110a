namespace GALVENO.StructModel.Libraries.Material.SIA
{
	/// <summary>
	/// Ductility class of reinforcement to SIA.
	/// </summary>
	public enum ReinfClassSIA
	{
		A,
		B,
		C,
	}
}
