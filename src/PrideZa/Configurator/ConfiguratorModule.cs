/*
 * Prism module that registers MainView for navigation under the key "ConfiguratorView" and does no
 * extra work when it is initialized.
 */
using PrideZa.Configurator.Views;
using Prism.Ioc;
using Prism.Modularity;

namespace PrideZa.Configurator
{
	public class ConfiguratorModule : IModule
    {
        public void OnInitialized(IContainerProvider containerProvider)
        {
        }

        public void RegisterTypes(IContainerRegistry containerRegistry)
        {
            containerRegistry.RegisterForNavigation<MainView>("ConfiguratorView");
        }       
    }
}
