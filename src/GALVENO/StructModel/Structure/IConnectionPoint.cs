namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A point of the structure where members are connected.
	/// </summary>
	public interface IConnectionPoint
	{
		/// <summary>
		/// Id of the connection point in the model.
		/// </summary>
		int Id { get; }

		/// <summary>
		/// Name of the connection point.
		/// </summary>
		string Name { get; }
	}
}
