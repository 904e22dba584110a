namespace PrideZa.AppErrorHandler.Interfaces
{
	/// <summary>
	/// Sends troubleshooting data of an error to the cloud.
	/// </summary>
	public interface ICloudTroubleshootingApiService
	{
	}
}
