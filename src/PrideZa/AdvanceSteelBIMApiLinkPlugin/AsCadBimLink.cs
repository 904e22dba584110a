/*
 * Adapts the generic CAD link to Advance Steel. Create builds an AsCadBimLink from an application
 * name and a project path. When the base class later asks for the application, it gets an
 * AdvanceSteelBIMApiLink wired with the services the base class supplies.
 */
using Autodesk.AutoCAD.ApplicationServices;
using PrideZa.AdvanceSteelBIMApiLinkPlugin.Hooks;
using PrideZa.BimApiLink;
using PrideZa.BimApiLink.Hooks;
using PrideZa.BimApiLink.Importers;
using PrideZa.BimApiLink.Persistence;
using PrideZa.BimImporter;
using PrideZa.Plugin;
using System.Threading.Tasks;

namespace PrideZa.AdvanceSteelBIMApiLinkPlugin
{
	public class AsCadBimLink : CadBimLink
	{
		public AsCadBimLink(string applicationName, string projectPath)
			: base(applicationName, projectPath)
		{
		}

		/// <summary>
		/// Returns the base BimLink type so that callers can chain its With... configuration
		/// methods. The second argument becomes the project path given to the base constructor.
		/// </summary>
		public static BimLink Create(string applicationName, string checkbotProjectPath)
		{
			return new AsCadBimLink(applicationName, checkbotProjectPath);
		}

		protected override IApplicationBIM CreateApplicationInstance(IPluginLogger pluginLogger, IBimApiImporter bimApiImporter, IPluginHook pluginHook, IScopeHook scopeHook, IBimUserDataSource userDataSource, IProjectStorage projectStorage, IProject projectAdapter, IBimImporter bimImporter, TaskScheduler taskScheduler)
		{
			// Passes every service from the base class through unchanged, with the inherited
			// ApplicationName first, in the order the AdvanceSteelBIMApiLink constructor takes
			// them.
			return new AdvanceSteelBIMApiLink(ApplicationName, pluginLogger, projectAdapter, projectStorage, bimImporter, bimApiImporter, pluginHook, scopeHook, userDataSource, taskScheduler);
		}
	}
}
