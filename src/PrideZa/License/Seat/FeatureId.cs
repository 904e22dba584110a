namespace PrideZa.License.Seat
{
	/// <summary>Licence features: the editions and the product versions.</summary>
	public enum FeatureId
	{
		Basic,
		Trial,
		Edu,
		V21,
		V22,
		V23,
		V24,
	}
}
