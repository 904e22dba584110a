namespace GALVENO.StructModel.Libraries.Material.GFRP
{
	/// <summary>
	/// Aggregate of concrete for GFRP reinforced members.
	/// </summary>
	public enum ConcAggregateTypeGFRP
	{
		SiliceousQuartzite,
		CorundumLimestone,
		CorundumSandstone,
		BasalticBalast,
	}
}
