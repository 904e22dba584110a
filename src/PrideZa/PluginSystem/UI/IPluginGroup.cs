/*
 * Empty marker interface with no members.
 */
namespace PrideZa.PluginSystem.UI;

public interface IPluginGroup
{
}
