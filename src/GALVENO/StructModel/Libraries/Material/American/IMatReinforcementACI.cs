namespace GALVENO.StructModel.Libraries.Material.American
{
	/// <summary>
	/// Reinforcing steel to ACI.
	/// </summary>
	public interface IMatReinforcementACI : IMatReinforcement, IConcReinforcement
	{
		/// <summary>
		/// Characteristic strain at maximum force.
		/// </summary>
		double GetStrainAtMaximumForce();
	}
}
