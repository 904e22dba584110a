namespace GALVENO.StructModel.Libraries.Material.SIA
{
	/// <summary>
	/// Aggregate of concrete to SIA.
	/// </summary>
	public enum ConcAggregateTypeSIA
	{
		AlluvialGravel,
		CrushedLimestone,
		Micaceous,
	}
}
