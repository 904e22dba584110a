/*
 * Carries the port that PluginStarter hands to each plugin it starts.
 */
namespace PrideZa.PluginSystem;

internal record Config(int Port);
