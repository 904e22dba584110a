using Prism.Events;

namespace ValroTra
{
	/// <summary>Published to open the backstage on the given page.</summary>
	public class OpenBackstageEvent : PubSubEvent<BackstagePage>
	{
	}
}
