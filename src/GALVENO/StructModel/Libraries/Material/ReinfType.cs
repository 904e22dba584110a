namespace GALVENO.StructModel.Libraries.Material
{
	/// <summary>
	/// Kind of reinforcement product.
	/// </summary>
	public enum ReinfType
	{
		BarReinforcement,
		DecoiledRodsReinforcement,
		WireFabricsReinforcement,
		LatticeGirdersReinforcement,
	}
}
