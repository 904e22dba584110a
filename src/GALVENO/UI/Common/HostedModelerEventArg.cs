using Unity;

namespace GALVENO.UI.Common
{
	/// <summary>
	/// Payload of HostedModelerEvent: the container the hosted modeller was started in.
	/// </summary>
	public class HostedModelerEventArg
	{
		public IUnityContainer Container { get; set; }
	}
}
