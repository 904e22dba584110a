namespace GALVENO.StructModel.Libraries.Material.SIA
{
	/// <summary>
	/// Kind of reinforcement product to SIA.
	/// </summary>
	public enum ReinfTypeSIA
	{
		Bars,
		DecoiledRod,
		WireFabrics,
		LatticeGirders,
	}
}
