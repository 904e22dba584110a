namespace CI.ApplicationSettings.PreDesign
{
	/// <summary>Where the pre-designed connection is made.</summary>
	public enum ManufacturingPreference
	{
		Factory,
		Site,
	}
}
