namespace GALVENO.StructModel.Libraries.Material
{
	/// <summary>
	/// Reinforcing steel as the concrete design reads it.
	/// </summary>
	public interface IConcReinforcement
	{
		/// <summary>
		/// Characteristic yield strength, with no safety factor applied.
		/// </summary>
		double GetYieldingPoint();
	}
}
