namespace GALVENO.StructModel.Libraries.Material
{
	/// <summary>
	/// Creates the materials of the model.
	/// </summary>
	public interface IMaterialFactory
	{
		/// <summary>
		/// Creates a standard material of the given kind.
		/// </summary>
		IMaterial CreateStandardMaterial(int kind);
	}
}
