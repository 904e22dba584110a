namespace PrideZa.SupportCenterConnector
{
	/// <summary>
	/// Gives the addresses of the support center.
	/// </summary>
	public interface ISupportCenterUrlProvider
	{
	}
}
