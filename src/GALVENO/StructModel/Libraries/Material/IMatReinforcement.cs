namespace GALVENO.StructModel.Libraries.Material
{
	/// <summary>
	/// Reinforcing steel.
	/// </summary>
	public interface IMatReinforcement : IMaterial
	{
	}
}
