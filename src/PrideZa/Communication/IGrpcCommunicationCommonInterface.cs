using System.Threading.Tasks;

namespace PrideZa.Communication
{
	/// <summary>
	/// Hosting of the automation service for a client; the task runs as long as the hosting does.
	/// </summary>
	public interface IGrpcCommunicationCommonInterface
	{
		Task RunAsync(string clientId);
	}
}
