using Prism.Events;

namespace ValroTra
{
	/// <summary>Published, with no payload, to close the backstage.</summary>
	public class CloseBackstageEvent : PubSubEvent
	{
	}
}
