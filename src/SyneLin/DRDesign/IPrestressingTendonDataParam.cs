namespace SyneLin.DRDesign
{
	/// <summary>
	/// Prestressing tendon data a group of a detail design model carries as an attribute.
	/// </summary>
	public interface IPrestressingTendonDataParam
	{
		/// <summary>Name of the tendon.</summary>
		string Name { get; }
	}
}
