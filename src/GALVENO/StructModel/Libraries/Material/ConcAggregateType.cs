namespace GALVENO.StructModel.Libraries.Material
{
	/// <summary>
	/// Aggregate of concrete to EN.
	/// </summary>
	public enum ConcAggregateType
	{
		Quartzite,
		Limestone,
		Sandstone,
		Basalt,
	}
}
