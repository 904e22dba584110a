namespace GALVENO.StructModel.Libraries.Material.HKG
{
	/// <summary>
	/// Structural steel to the Hong Kong code.
	/// </summary>
	public interface IMatSteelHKG : IMatSteel
	{
	}
}
