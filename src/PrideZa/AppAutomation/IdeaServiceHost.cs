using System;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Threading;
using System.Threading.Tasks;
using PrideZa.Diagnostics;

namespace PrideZa.AppAutomation
{
	/// <summary>
	/// Hosts one instance of a service on a named pipe whose address is the url format filled
	/// with the id (for instance "net.pipe://localhost/PrideZaDataStorage{0}"). The binding has
	/// the same unbounded timeouts and message size as the clients of these services.
	/// </summary>
	/// <typeparam name="TContract">The service contract.</typeparam>
	/// <typeparam name="TService">The class implementing it.</typeparam>
	public class IdeaServiceHost<TContract, TService> : IIdeaServiceHost<TContract>
		where TService : TContract
	{
		private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("prideza.appautomation.ideaservicehost");

		private readonly string urlFormat;

		public IdeaServiceHost(string urlFormat)
		{
			this.urlFormat = urlFormat;
		}

		/// <inheritdoc/>
		public Task RunAsync(string id, CancellationToken token, TContract service)
		{
			Uri address = new Uri(string.Format(urlFormat, id));
			ServiceHost host = new ServiceHost(service, address);

			// The same instance answers every call.
			ServiceBehaviorAttribute behavior = host.Description.Behaviors.Find<ServiceBehaviorAttribute>();
			if (behavior != null)
			{
				behavior.InstanceContextMode = InstanceContextMode.Single;
			}

			NetNamedPipeBinding binding = new NetNamedPipeBinding
			{
				OpenTimeout = TimeSpan.MaxValue,
				CloseTimeout = TimeSpan.MaxValue,
				ReceiveTimeout = TimeSpan.MaxValue,
				SendTimeout = TimeSpan.MaxValue,
				MaxReceivedMessageSize = int.MaxValue,
				MaxBufferSize = int.MaxValue
			};
			host.AddServiceEndpoint(typeof(TContract), binding, address);

			TaskCompletionSource<bool> closed = new TaskCompletionSource<bool>();
			host.Open();
			ideaLogger.LogDebug("Service host of " + typeof(TContract).Name + " listens on '" + address + "'");

			token.Register(() =>
			{
				try
				{
					host.Close();
				}
				catch (Exception ex)
				{
					// A host that cannot close cleanly is aborted.
					ideaLogger.LogWarning("Service host of " + typeof(TContract).Name + " could not be closed", ex);
					host.Abort();
				}

				closed.TrySetResult(true);
			});

			return closed.Task;
		}
	}
}
