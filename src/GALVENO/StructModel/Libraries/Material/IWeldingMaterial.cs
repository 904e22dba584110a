namespace GALVENO.StructModel.Libraries.Material
{
	/// <summary>
	/// Weld filler metal (welding consumable) of the structural model.
	/// </summary>
	public interface IWeldingMaterial : IMaterial
	{
		/// <summary>
		/// Yield strength.
		/// </summary>
		double fy { get; }

		/// <summary>
		/// Ultimate strength.
		/// </summary>
		double fu { get; }

		/// <summary>
		/// Sets the yield strength given by the user in place of the library value.
		/// </summary>
		void SetFy(double fy);
	}
}
