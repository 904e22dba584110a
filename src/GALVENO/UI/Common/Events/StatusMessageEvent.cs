using Prism.Events;

namespace GALVENO.UI.Common.Events
{
	/// <summary>
	/// Prism event carrying a StatusMessagePayload: a text the status bar shows for the payload's
	/// duration.
	/// </summary>
	public class StatusMessageEvent : PubSubEvent<StatusMessagePayload>
	{
	}
}
