namespace PrideZa.License.Seat
{
	/// <summary>Kinds of licence features.</summary>
	public enum FeatureType
	{
		LicenseEdition,
		LicenseProduct,
		ProductVersion,
		RegionLimitation,
		FloatingProduct,
	}
}
