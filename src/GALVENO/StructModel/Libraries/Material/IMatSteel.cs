namespace GALVENO.StructModel.Libraries.Material
{
	/// <summary>
	/// Structural steel.
	/// </summary>
	public interface IMatSteel : IMaterial
	{
		/// <summary>
		/// Yield strength.
		/// </summary>
		double fy { get; }

		/// <summary>
		/// Ultimate strength.
		/// </summary>
		double fu { get; }
	}
}
