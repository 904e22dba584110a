using System.Threading;
using System.Threading.Tasks;

namespace PrideZa.AppAutomation
{
	/// <summary>
	/// Hosts a service of the application (a WCF contract) on a named pipe, so that other
	/// processes can call it.
	/// </summary>
	/// <typeparam name="TContract">The service contract.</typeparam>
	public interface IIdeaServiceHost<TContract>
	{
		/// <summary>
		/// Starts hosting <paramref name="service"/> at the host's address for <paramref name="id"/>;
		/// the returned task ends when <paramref name="token"/> is cancelled and the host is closed.
		/// </summary>
		Task RunAsync(string id, CancellationToken token, TContract service);
	}
}
