namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// A reinforced section: a cross-section with its reinforcement.
	/// </summary>
	public interface IReinforcedSection
	{
		/// <summary>
		/// Id of the section in the model.
		/// </summary>
		int Id { get; }

		/// <summary>
		/// Id under which the section is stored in its container.
		/// </summary>
		int Oid { get; }

		/// <summary>
		/// Sets <see cref="Oid"/>.
		/// </summary>
		void SetOid(int oid);
	}
}
