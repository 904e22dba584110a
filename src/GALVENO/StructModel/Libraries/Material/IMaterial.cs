namespace GALVENO.StructModel.Libraries.Material
{
	/// <summary>
	/// A material of the structural model.
	/// </summary>
	public interface IMaterial
	{
		/// <summary>
		/// Id of the material in the model.
		/// </summary>
		int Id { get; }

		/// <summary>
		/// Name of the material.
		/// </summary>
		string Name { get; }

		/// <summary>
		/// Modulus of elasticity.
		/// </summary>
		double E { get; }

		/// <summary>
		/// Poisson's ratio.
		/// </summary>
		double Poisson { get; }

		/// <summary>
		/// Marks the material as changed, so that the model stores the change.
		/// </summary>
		void Modify();
	}
}
