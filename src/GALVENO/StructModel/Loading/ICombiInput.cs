namespace GALVENO.StructModel.Loading
{
	/// <summary>
	/// A combination of load cases.
	/// </summary>
	public interface ICombiInput
	{
		/// <summary>
		/// Limit state of the combination.
		/// </summary>
		TypeOfCombi CombiType();
	}
}
