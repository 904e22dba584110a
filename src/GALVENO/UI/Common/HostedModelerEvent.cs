using Prism.Events;

namespace GALVENO.UI.Common
{
	/// <summary>
	/// Prism event carrying HostedModelerEventArg, published once a hosted modeller has loaded.
	/// </summary>
	public class HostedModelerEvent : PubSubEvent<HostedModelerEventArg>
	{
	}
}
