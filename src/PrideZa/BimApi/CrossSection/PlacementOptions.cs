namespace PrideZa.BimApi.CrossSection
{
	/// <summary>Where on a member a plate may be placed.</summary>
	public enum PlacementOptions
	{
		Any,
	}
}
