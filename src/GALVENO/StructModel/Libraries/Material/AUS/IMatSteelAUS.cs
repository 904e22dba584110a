namespace GALVENO.StructModel.Libraries.Material.AUS
{
	/// <summary>
	/// Structural steel to the Australian standards (AS).
	/// </summary>
	public interface IMatSteelAUS : IMatSteel
	{
	}
}
