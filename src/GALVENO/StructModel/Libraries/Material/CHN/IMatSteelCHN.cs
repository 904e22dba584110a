namespace GALVENO.StructModel.Libraries.Material.CHN
{
	/// <summary>
	/// Structural steel to the Chinese standards (GB).
	/// </summary>
	public interface IMatSteelCHN : IMatSteel
	{
	}
}
