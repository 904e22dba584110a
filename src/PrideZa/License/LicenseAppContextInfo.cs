namespace PrideZa.License
{
	/// <summary>The feature a program asks a licence seat for.</summary>
	public class LicenseAppContextInfo
	{
		public LicenseAppContextInfo(LicenseFeature feature)
		{
			Feature = feature;
		}

		public LicenseFeature Feature { get; }
	}
}
