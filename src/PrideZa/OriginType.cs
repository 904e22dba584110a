namespace PrideZa
{
	/// <summary>Where a project came from: made by hand, or loaded from a file of another application.</summary>
	public enum OriginType
	{
		MANUALLY,
		LORDEREL,
	}
}
