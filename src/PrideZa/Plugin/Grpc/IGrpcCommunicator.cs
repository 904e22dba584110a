using System.Threading.Tasks;

namespace PrideZa.Plugin.Grpc
{
	/// <summary>
	/// The gRPC channel to an automation client; the task runs as long as the channel is open.
	/// </summary>
	public interface IGrpcCommunicator
	{
		Task StartAsync(string clientId, int port);
	}
}
