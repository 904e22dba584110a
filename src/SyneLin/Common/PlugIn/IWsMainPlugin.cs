/*
 * Contract with a single method for refreshing a main plug-in's visibility.
 */
namespace SyneLin.Common.PlugIn;

public interface IWsMainPlugin
{
	void RefreshVisibility();
}
