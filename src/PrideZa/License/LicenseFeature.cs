namespace PrideZa.License
{
	/// <summary>Licensed features a program asks a seat for.</summary>
	public enum LicenseFeature
	{
		StaticDesigner,
	}
}
