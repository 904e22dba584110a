namespace GALVENO.StructModel.Loading
{
	/// <summary>
	/// A combination of load cases.
	/// </summary>
	public interface ICombiInput : CI.DataModel.IModelItem
	{
		/// <summary>
		/// Name of the combination.
		/// </summary>
		string Name { get; }

		/// <summary>
		/// Limit state of the combination.
		/// </summary>
		TypeOfCombi CombiType();
	}
}
