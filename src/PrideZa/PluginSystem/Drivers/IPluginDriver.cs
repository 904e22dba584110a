/*
 * Contract for launching a plugin from its start info and returning the running instance.
 */
namespace PrideZa.PluginSystem.Drivers;

internal interface IPluginDriver
{
    IPluginInstance Start(PluginStartInfo pluginStartInfo);
}
