namespace GALVENO.StructModel.Libraries.Material.American
{
	/// <summary>
	/// Structural steel to the ASTM standards.
	/// </summary>
	public interface IMatSteelASTM : IMatSteel
	{
	}
}
