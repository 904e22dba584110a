using MessagePack;

namespace PrideZa.PluginSystem.Services.KeyValueStorage
{
	using Plugin = PrideZa.PluginSystem.Common.Plugin;

	/// <summary>
	/// Key of one stored value: the plugin's name and the plugin's own key; equal by value.
	/// </summary>
	[MessagePackObject]
	public sealed record KVIndex([property: Key(0)] string PluginName, [property: Key(1)] string Key)
	{
		public KVIndex(Plugin plugin, string key) : this(plugin.Descriptor.Name, key)
		{
		}
	}
}
