namespace PrideZa.License.Tools
{
	/// <summary>Stores the seat configuration as XML.</summary>
	public interface ISeatConfigurationXmlStorage
	{
		void StoreLicenseOptions(SeatConfigurationV2 seatConfiguration);
	}
}
