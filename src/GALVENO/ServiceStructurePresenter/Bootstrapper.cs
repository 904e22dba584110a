/*
 * Sets up the application host by supplying the dependency container, the catalog of UI modules to
 * load and four named dock regions. The container is either one given by the caller or a new one
 * with diagnostics. ConfigureRegions resolves the region manager from the container and stores it.
 * BindRegionToGui and RegisterRegion use that stored manager, so they only work after
 * ConfigureRegions has run. The plugin module is added to the catalog only when its DLL sits
 * beside the application.
 */
using GALVENO.UI.Common;
using GALVENO.UI.Common.Modules;
using GALVENO.UI.Geometry;
using GALVENO.UI.Services;
using GALVENO.UI.StructModel.Libraries;
using PrideZa.IoC;
using Prism.Regions;
using Prism.Logging;
using System;
using System.IO;
using System.Windows;
using PrideZa.Diagnostics;

namespace GALVENO.ServiceStructurePresenter
{
    /// <summary>
    /// Bootstrapper
    /// </summary>
	public class Bootstrapper : CustomRegionsBootstrapper
	{
		/// <summary>
		/// Assigned only in ConfigureRegions and null before that.
		/// </summary>
		private IRegionManager regionManager;
        private Func<IIdeaContainer> _containerProvider;

		public Bootstrapper(ILoggerFacade logger = null)
			: base(logger)
		{
        }

        public Bootstrapper(Func<IIdeaContainer> containerProvider, ILoggerFacade logger = null)
			: base(logger)
		{
			_containerProvider = containerProvider;
        }

        protected override IIdeaContainer CreateContainer()
        {
            // The parameterless constructor stores no provider, so a fresh container with
            // diagnostics is built; otherwise the caller's container is used and shared.
            if (_containerProvider == null)
                return new IdeaContainer().AddIdeaDiagnostics();
            return _containerProvider();
        }

		public void BindRegionToGui(string regionName, UIElement content)
		{
			// The name must already be registered, and its region must be an AvalonDockRegion, or
			// the cast fails.
			var region = (AvalonDockRegion)this.regionManager.Regions[regionName];
			region.Bind(content);
		}
        protected override IIdeaModuleCatalog GetIdeaModuleCatalog()
		{
			var modCatalog = new IdeaModuleCatalog();
			modCatalog.AddModule(typeof(CommonUIModule))
				.AddModule(typeof(GeomItemsPresentModule))
				.AddModule(typeof(LibrariesUIModule))
				.AddModule(typeof(LibrariesPresentationUIModules))
				.AddModule(typeof(ServicesUIModule))
				.AddModule(typeof(StructuralModelPresenter.Module));

			// When the DLL is missing from the application base directory, the plugin is skipped
			// and the other modules still load.
			string pluginLocation = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PlugIn.ConcreteClient.dll");
			if (File.Exists(pluginLocation))
			{
				modCatalog.AddModule("PlugIn.ConcreteClient", "SyneLin.DesignMemberProperty", "DesignerPluginModule");
			}

			return modCatalog;
		}

        protected void RegisterRegion(string regionName)
		{
			var region = new MyAvalonDockRegion { Name = regionName };
            this.regionManager.Regions.Add(region);
		}

        protected override void ConfigureRegions()
        {
			this.regionManager = base.Container.Resolve<IRegionManager>();

			RegisterRegion("MainRegion");
            RegisterRegion("NavigatorRegion");
			RegisterRegion("DataRegion");
			RegisterRegion("PropertyRegion");
		}
    }
}
