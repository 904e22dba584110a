namespace GALVENO.StructModel.Libraries.Material.IND
{
	/// <summary>
	/// Structural steel to the Indian standards (IS).
	/// </summary>
	public interface IMatSteelIND : IMatSteel
	{
	}
}
