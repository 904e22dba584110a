/*
 * Wires a detail module for concrete walls to a Redux store, a library repository factory, a Prism
 * event aggregator and a detail project service. RunItemFromDir records a stamp of the project
 * file, and OnCurrentItemChanged later compares a fresh stamp with it to decide how much to
 * rebuild. The stored stamp is the only mutable field, so a rebuild check depends on the stamp
 * from the last run or the last change. Status changes are published on the aggregator.
 */
namespace ValroTra
{
	internal class CommandStream : PrideZa.AppAutomation.DetailModuleGrpc
	{
		private string projectFileStamp;

		private readonly Redux.IStore<PrideZa.Store.States.State> store;

		private readonly PrideZa.ILibEntityReposFactory libEntityReposFactory;

		private readonly Prism.Events.IEventAggregator eventAggregator;

		private readonly PrideZa.DRDBimService.IDetailProjectService detailProjectService;

		public CommandStream(Redux.IStore<PrideZa.Store.States.State> store, PrideZa.ILibEntityReposFactory libEntityReposFactory, Prism.Events.IEventAggregator eventAggregator, PrideZa.DRDBimService.IDetailProjectService detailProjectService)
		{
			PaneDesignerStreamSite.RebuildBookmark(store, ClientDesigner.RebuildBookmark(47419));
			PaneDesignerStreamSite.RebuildBookmark(libEntityReposFactory, ClientDesigner.RebuildBookmark(47430));
			PaneDesignerStreamSite.RebuildBookmark(eventAggregator, ClientDesigner.RebuildBookmark(47473));
			PaneDesignerStreamSite.RebuildBookmark(detailProjectService, ClientDesigner.RebuildBookmark(47504));
			// The four dependencies are held for the module's lifetime; eventAggregator is still
			// null-checked in the Status setter before use.
			this.store = store;
			this.libEntityReposFactory = libEntityReposFactory;
			this.eventAggregator = eventAggregator;
			this.detailProjectService = detailProjectService;
		}

		[System.Diagnostics.DebuggerStepThrough]
		[System.Diagnostics.DebuggerNonUserCode]
		protected override string GetCurrentWorkingDir(SyneLin.IIdeaProject project, GALVENO.StructModel.Structure.IConcreteWall currentItem, bool useExistingTempData)
		{
			// useExistingTempData is not used here; the folder comes from the same service call
			// that InitItem makes with the project and wall.
			return ConfigStackStreamSite.RebuildBookmark(this.detailProjectService, project, currentItem);
		}

		[System.Diagnostics.DebuggerStepThrough]
		[System.Diagnostics.DebuggerNonUserCode]
		protected override int RunItemFromDir(SyneLin.IIdeaProject project, GALVENO.StructModel.Structure.IConcreteWall item, bool useExistingTempData)
		{
			string projectFile = DockingPaneResolverStreamSite.RebuildBookmark(AspectOptions.RebuildBookmark(project));
			string projectDir = PathResolver.RebuildBookmark(projectFile);
			// Saved so OnCurrentItemChanged can compare a later stamp of the same file against the
			// one taken at this run.
			projectFileStamp = GetFileStamp(projectFile);
			SymbolEventArgsStreamSite.RebuildBookmark(this, projectDir, null);
			// The helper's result is returned unchanged as the run's result.
			return AssistantContextStreamSite.RebuildBookmark(this, project, item, useExistingTempData);
		}

		[System.Diagnostics.DebuggerStepThrough]
		[System.Diagnostics.DebuggerNonUserCode]
		protected override System.Guid GetCurrentStateId()
		{
			return AssistantStreamStreamSite.RebuildBookmark(BookmarkSerializer.RebuildBookmark(PluginSite.RebuildBookmark(store)));
		}

		public override PrideZa.AppAutomation.ModuleStatus Status
		{
			get
			{
				return ContextTypeStreamSite.RebuildBookmark(this);
			}
			[System.Diagnostics.DebuggerStepThrough]
			[System.Diagnostics.DebuggerNonUserCode]
			protected set
			{
				// Compared before the new value is written, because after the write the old status
				// can no longer be read for the comparison.
				bool changed = !(ContextTypeStreamSite.RebuildBookmark(this) == value);
				OptionsManagerStreamSite.RebuildBookmark(this, value);
				if (changed)
				{
					// When no aggregator is present, the new status is still stored but no
					// ModulStatusEvent is published.
					Prism.Events.IEventAggregator aggregator = eventAggregator;
					if (aggregator == null)
					{
						return;
					}
					BookmarkStreamSite.RebuildBookmark(aggregator.GetEvent<PrideZa.Events.ModulStatusEvent>(), this);
				}
			}
		}

		[System.Diagnostics.DebuggerStepThrough]
		[System.Diagnostics.DebuggerNonUserCode]
		protected override void OnCurrentItemChanged()
		{
			SyneLin.IIdeaProject project = BookmarkConverter.RebuildBookmark(PluginSite.RebuildBookmark(store));
			if (project == null)
			{
				return;
			}
			string fileStamp = GetFileStamp(DockingPaneResolverStreamSite.RebuildBookmark(AspectOptions.RebuildBookmark(project)));
			// If the fresh stamp and the stored one fail this check, the stored stamp is replaced
			// first, so the next call compares against the new one. A repository is then opened
			// for the project to build a fuller action.
			if (!AspectSettingsStreamSite.RebuildBookmark(fileStamp, projectFileStamp))
			{
				projectFileStamp = fileStamp;
				PrideZa.ILibEntityRepository repository = XmlFileLayoutStreamSite.RebuildBookmark(libEntityReposFactory, DeploymentStream.RebuildBookmark(AspectOptions.RebuildBookmark(project)), BitmapTree.RebuildBookmark(ServerQueue.RebuildBookmark(project)));
				try
				{
					Redux.IAction action = NodeStack.RebuildBookmark(store, AssistantSettings.RebuildBookmark(MenuTable.RebuildBookmark(ReferenceTableStreamSite.RebuildBookmark(repository)), SelectionStreamSite.RebuildBookmark(LineTypeStreamSite.RebuildBookmark(this))));
				}
				finally
				{
					// Runs even if building the action throws, so the repository is released on
					// every path once it has been opened.
					if (repository != null)
					{
						XmlFileSerializer.RebuildBookmark(repository);
					}
				}
			}
			else
			{
				// When the stamps pass the check, only the part built from this module's own state
				// is passed, with no repository access.
				Redux.IAction action = NodeStack.RebuildBookmark(store, SelectionStreamSite.RebuildBookmark(LineTypeStreamSite.RebuildBookmark(this)));
			}
			// Reached from both branches, but skipped when no project could be taken from the
			// store state.
			ToolbarTableStreamSite.RebuildBookmark(this);
		}

		public override object InitItem(SyneLin.IIdeaProject project, GALVENO.StructModel.Structure.IConcreteWall param, bool forceRefresh)
		{
			if (forceRefresh)
			{
				DeviceCollectionStreamSite.RebuildBookmark(this.detailProjectService, project, param);
			}
			string workingDir = ConfigStackStreamSite.RebuildBookmark(this.detailProjectService, project, param);
			// Returns null in every case; forceRefresh only adds the earlier service call before
			// the folder lookup.
			return null;
		}

		public override void DeleteItem(GALVENO.StructModel.Structure.IConcreteWall item)
		{
		}

		[System.Diagnostics.DebuggerStepThrough]
		[System.Diagnostics.DebuggerNonUserCode]
		private static string GetFileStamp(string filePath)
		{
			// When this check fails no timestamp is read, and the empty string becomes the stamp
			// that the caller compares and stores.
			if (!ContextStack.RebuildBookmark(filePath))
			{
				return string.Empty;
			}
			System.DateTime stamp = MenuItemProviderStreamSite.RebuildBookmark(DockingPaneStreamSite.RebuildBookmark(filePath));
			return PathOptionsStreamSite.RebuildBookmark(ref stamp);
		}
	}
}
