namespace GALVENO.StructModel.Libraries.Material.Canadian
{
	/// <summary>
	/// Structural steel to the Canadian standards (CSA).
	/// </summary>
	public interface IMatSteelCAN : IMatSteel
	{
	}
}
