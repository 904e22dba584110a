using GALVENO.StructModel.Libraries.Material;

namespace GALVENO.StructModel.Libraries.Material.RUS
{
	/// <summary>
	/// Structural steel to the Russian code (SNiP).
	/// </summary>
	public interface IMatSteelRUS : IMatSteel
	{
		/// <summary>
		/// Material safety factor gamma M; the design yield strength is fy divided by it.
		/// </summary>
		double GammaM { get; }
	}
}
