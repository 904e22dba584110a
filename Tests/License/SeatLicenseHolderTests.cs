using App;
using Xunit;

namespace Tests.License
{
	public class SeatLicenseHolderTests
	{
		// with no licence loaded every feature is unknown (-1): the common check, the named
		// features and the short numbers (38 -> 1038) all refuse; disposing releases the seat
		[Fact]
		public void FeatureChecksRefuseWithoutLicence()
		{
			using (var holder = new SeatLicenseHolder("Concrete", "1.0"))
			{
				Assert.Equal(-1, holder.ValidateLicense());
				Assert.Equal(-1, holder.IsFeature1038Enabled());
				Assert.Equal(-1, holder.IsFeature1039Enabled());
				Assert.Equal(-1, holder.CheckFeature(38));
			}
		}
	}
}
