using GALVENO.StructModel.Libraries.Material;

namespace GALVENO.StructModel.Libraries.Material.ECEN
{
	/// <summary>
	/// Structural steel to EN.
	/// </summary>
	public interface IMatSteelECEN : IMatSteel
	{
		/// <summary>
		/// Yield strength for thicknesses above 40 mm.
		/// </summary>
		double fy40 { get; set; }

		/// <summary>
		/// Ultimate strength for thicknesses above 40 mm.
		/// </summary>
		double fu40 { get; set; }
	}
}
