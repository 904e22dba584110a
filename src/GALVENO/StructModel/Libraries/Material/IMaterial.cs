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

		/// <summary>
		/// Mass density used for the weight of sections made of the material.
		/// </summary>
		double RotationMassDensity { get; }

		/// <summary>
		/// Kind of the material (steel, concrete ...).
		/// </summary>
		SyneLin.WsLibCssService.MaterialType GetMaterialType();

		/// <summary>
		/// Sets the name of the material.
		/// </summary>
		void SetMaterialName(string name);

		/// <summary>
		/// Marks the material as a custom (user-defined) one or as a library one.
		/// </summary>
		void SetIsCustomMaterial(bool isCustomMaterial);

		/// <summary>
		/// Id of the material in the library or web service it came from (set by
		/// <see cref="SetMaterialUid"/>); the key under which a member's material containers and
		/// user libraries file it, beside the model's <see cref="Id"/>.
		/// </summary>
		int Uid { get; }

		/// <summary>
		/// Sets <see cref="Uid"/>.
		/// </summary>
		void SetMaterialUid(int uid);

		/// <summary>
		/// Keeps a text of the library record the material was made from (its unique id string).
		/// </summary>
		void SetAdditionalString(string additionalString);
	}
}
