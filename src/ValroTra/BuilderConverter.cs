/*
 * Serves project and model data to the plugin system from the Redux store's current State, with
 * each call returning an already completed Task. GetInfo builds ProjectInfo from the project held
 * in that state. ListObjects lists the state's connection points. GetObjects uses the
 * connection-point object picked from the request to look up a matching connection point and build
 * an OpenModelContainer for it through a ConnectionSrv.
 */
using ConModeler.ConnectionPlugIn;
using ConModeler.Data;
using ConModeler.DataProviderService;
using ConModeler.DataProviders;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using SyneLin;
using SyneLin.Connections.Model;
using SyneLin.ConnectionService.Service;
using SyneLin.SyneLinFromCPlusPlus;
using SyneLin.OpenModel;
using PrideZa.CheckbotPlugin.Models;
using PrideZa.PluginSystem.Common;
using PrideZa.PluginSystem.PluginServices;
using PrideZa.PluginSystem.PluginsHolder;
using PrideZa.Store;
using PrideZa.Store.States;
using CI.DataModel;
using GALVENO.StructModel.Structure;
using System.Threading.Tasks;
using Redux;

namespace ValroTra
{
    internal class BuilderConverter : IPluginProjectService
    {
        /// <summary>
        /// This is the only state the class keeps; each call reads a fresh State from it.
        /// </summary>
        private readonly IStore<State> store;

		public BuilderConverter(IStore<State> store)
		{
			this.store = store;
		}

		public Task<ProjectInfo> GetInfo(Plugin plugin)
		{
            IIdeaProject project = BookmarkConverter.RebuildBookmark(PluginSite.RebuildBookmark(this.store));
			// If the EditorEditorStreamSite result is null, the ?? operator falls back to the
			// FunctionHelper chain built from the same project.
			return Task.FromResult<ProjectInfo>(MemoryInfoStreamSite.RebuildBookmark(EditorEditorStreamSite.RebuildBookmark(EmulatorCollection.RebuildBookmark(project)) ?? FunctionHelper.RebuildBookmark(EmulatorResolver.RebuildBookmark(AspectOptions.RebuildBookmark(project))), BitmapTree.RebuildBookmark(ServerQueue.RebuildBookmark(project))));
		}

		public Task<OpenModelContainer> GetModel(Plugin plugin, ModelExportOptions options)
		{
			// Every call throws the exception that NetworkHelper.RebuildBookmark returns, so no
			// model is ever produced here.
			throw NetworkHelper.RebuildBookmark();
		}

		public Task<OpenModelContainer> GetObjects(Plugin plugin, List<ModelObject> objects, ModelExportOptions options)
		{
            // A null list leaves connectionObject null, and GetObjects then completes with a null
            // model.
            ModelObject connectionObject = (objects == null) ? null : StreamHelperStreamSite.RebuildBookmark(objects, (ModelObject t) => StubSetStreamSite.RebuildBookmark(t) == ModelObjectType.ConnectionPoint);
            State state = PluginSite.RebuildBookmark(this.store);
            CI.DataModel.IContainer<IConnectionPoint> connectionPoints = BookmarkSerializer.RebuildBookmark(state).GetContainer<IConnectionPoint>();
            IConnectionPoint connToUse = null;
			OpenModelContainer model;
			// connToUse is filled only through the ref argument, so the model is null when there
			// is no connection object or the lookup returns false.
			if (connectionObject == null || !(PageEventArgs.RebuildBookmark(connectionPoints, NodeTableStreamSite.RebuildBookmark(connectionObject), ref connToUse)))
			{
				model = null;
			}
			else
			{
                // The value captured here goes to MenuTokenStreamSite in the outer finally, so
                // that step runs even if building the model throws.
                SynchronizationContext synchronizationContext = ControlSettingsStreamSite.RebuildBookmark();
				try
				{
					ConDataContract conToUse = CreateConDataContract(connToUse, BookmarkConverter.RebuildBookmark(state));
                    ConnectionSrv conProvider = SymbolHelperStreamSite.RebuildBookmark();
					try
					{
						WindowTypeStreamSite.RebuildBookmark(conProvider, conToUse, 0);
						// First throws InvalidOperationException on an empty sequence; that
						// exception escapes after both finally blocks run.
						ConnData conData = DockingPaneScope.RebuildBookmark(DialogSet.RebuildBookmark(conToUse)).First<ConnData>();
						OptionsSet.RebuildBookmark(MethodManager.RebuildBookmark(conData), StoreTable.RebuildBookmark(connToUse));
						model = VectorContextStreamSite.RebuildBookmark(conProvider, QueueDictionaryStreamSite.RebuildBookmark(MethodManager.RebuildBookmark(conData)));
					}
					finally
					{
                        // The provider is handed to XmlFileSerializer on both success and failure,
                        // but only when it is not null.
                        if (conProvider != null)
                        {
                            XmlFileSerializer.RebuildBookmark(conProvider);
                        }
                    }
				}
				finally
				{
                    MenuTokenStreamSite.RebuildBookmark(synchronizationContext);
                }
			}
			return Task.FromResult<OpenModelContainer>(model);
		}

		public System.Threading.Tasks.Task<IReadOnlyCollection<ModelObject>> ListObjects(Plugin plugin)
		{
            CI.DataModel.IContainer<IConnectionPoint> connectionPoints = BookmarkSerializer.RebuildBookmark(PluginSite.RebuildBookmark(this.store)).GetContainer<IConnectionPoint>();
			// Each connection point becomes one ModelObject of type ConnectionPoint; ToList builds
			// the list before it is wrapped.
			return System.Threading.Tasks.Task.FromResult<IReadOnlyCollection<ModelObject>>(ControlEditorStreamSite.RebuildBookmark(connectionPoints.Select<IConnectionPoint, ModelObject>((IConnectionPoint ic) => StubInfoStreamSite.RebuildBookmark(ModelObjectType.ConnectionPoint, DockingPaneEventArgs.RebuildBookmark(ic))).ToList<ModelObject>()));
		}

        /// <summary>
        /// These attributes make the debugger step over this helper.
        /// </summary>
        [DebuggerNonUserCode]
        [DebuggerStepThrough]
        private ConDataContract CreateConDataContract(IConnectionPoint connectionPoint, IIdeaProject project)
        {
			return PcitureManagerStreamSite.RebuildBookmark(PathResolverStreamSite.RebuildBookmark(project, null), connectionPoint);
        }
    }
}
