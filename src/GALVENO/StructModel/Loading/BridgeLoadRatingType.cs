namespace GALVENO.StructModel.Loading
{
	/// <summary>
	/// A kind of bridge load rating (the key of the load rating factors a bridge model is generated for).
	/// </summary>
	public enum BridgeLoadRatingType
	{
	}
}
