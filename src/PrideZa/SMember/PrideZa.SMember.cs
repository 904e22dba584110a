/*
 * Implements a substructure service whose methods each take the storage returned for
 * currentStorage by one helper and work only on that storage. They build or remove model items
 * through factories taken from it, write the items back into its typed containers and return it
 * together with a ChangeLogger. CreateConnectionPointRel adds a connection point on an existing
 * design member. CreateDesignMemberInSubStructure builds a new design member, with geometry,
 * supports, a connected-member record and load-case entries, around an existing connection.
 * DeleteDesignMembersInSubStructure passes each listed id to a per-member helper that shares one
 * change log.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.Services.Common;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel.Structure.SteelStructure;
using PrideZa.Diagnostics;
using PrideZa.SMemberModel;
using PrideZa.SMemberStore;
using PrideZa.SMemberStore.Actions;
using PrideZa.SMemberStore.Services;
using PrideZa.SMemberStore.States;
using CI.Common.CheckMember;

namespace PrideZa.SMember
{
	internal partial class DeploymentDesigner : ISubStructureService
	{
		/// <summary>
		/// A static logger, created once when the type is initialized and shared by every instance.
		/// </summary>
		private static readonly IIdeaLogger reasonCache = DeviceCollection.TogglePlugin(XmlFileScope.TogglePlugin(62012), default(LoggerCreationOptions));

		/// <summary>
		/// The order of steps matters: the point on the member line is set up before it is wrapped
		/// in the connection point, and the connection point's int key is read before it is used
		/// for the name, the file path, the change-log entry and the returned value.
		/// </summary>
		public Tuple<int, ContainerStorageImmutable, ChangeLogger> CreateConnectionPointRel(CreateConnectionPointParameters add, ContainerStorageImmutable currentStorage)
		{
			// Every later edit, and the storage returned, use rStorage; currentStorage is not read
			// again after this line.
			ContainerStorageImmutable rStorage = RegistrySerializerWindowDictionary.TogglePlugin(currentStorage);
			GeomItemFactory3D geom3DFactory = ReferenceLoader.TogglePlugin(rStorage);
			StructureItemFactory structureFactory = StreamSerializer.TogglePlugin(rStorage);

			// The member looked up from rStorage for the key in add is worked on through the
			// result of CreateShallowCopy and is written back into its container further down.
			IDesignMemberInSubStructure designMember = ModelItemHelper.CreateShallowCopy<IDesignMemberInSubStructure>(DriveEventArgsWindowDictionary.TogglePlugin(DirectoryAttributeWindowDictionary.TogglePlugin(rStorage), DriveQueueWindowDictionary.TogglePlugin(add)));

			// The point on the member line is tied to the design member's geometry, given a true
			// flag and two values from add before any connection point refers to it.
			IPointOnLine point3DonStructuralMember = DomainScopeWindowDictionary.TogglePlugin(geom3DFactory);
			Queue.TogglePlugin(point3DonStructuralMember, ConfigProvider.TogglePlugin(designMember));
			MenuCollection.TogglePlugin(point3DonStructuralMember, true);
			VectorStack.TogglePlugin(point3DonStructuralMember, EmulatorHelperWindowDictionary.TogglePlugin(add));
			DriveToken.TogglePlugin(point3DonStructuralMember, DialogTypeWindowDictionary.TogglePlugin(add));

			IConnectionPoint newConnectionPoint = TemplateLoaderWindowDictionary.TogglePlugin(structureFactory);
			DiskEditor.TogglePlugin(newConnectionPoint, point3DonStructuralMember);

			string substituteName;
			// If the check on the supplied name returns false, that name is used as it is; if it
			// returns true, a generated name is used instead.
			if (!ContextCollection.TogglePlugin(PartitionFactoryWindowDictionary.TogglePlugin(add)))
			{
				substituteName = PartitionFactoryWindowDictionary.TogglePlugin(add);
			}
			else
			{
				substituteName = TemplateHelper.TogglePlugin();
			}

			int connectionPointId = ContextSerializer.TogglePlugin(newConnectionPoint);
			// The final name joins substituteName with a value derived from the connection point's
			// int key, which is read first and passed by ref.
			DirectoryConverter.TogglePlugin(newConnectionPoint, DatabaseEventArgs.TogglePlugin(substituteName, ActionInvoker.TogglePlugin(ref connectionPointId)));

			// The connected-member record stores the check member of the design member, both as
			// its key and as an object, and gets a true flag.
			ConnectedMember builtMemberInStructure = PcitureManager.TogglePlugin(newConnectionPoint);
			TextFileStack.TogglePlugin(builtMemberInStructure, ContextSerializer.TogglePlugin(SymbolConverter.TogglePlugin(designMember)));
			PaneScope.TogglePlugin(builtMemberInStructure, SymbolConverter.TogglePlugin(designMember));
			DialogManager.TogglePlugin(builtMemberInStructure, true);
			int checkMemberId = ContextSerializer.TogglePlugin(SymbolConverter.TogglePlugin(designMember));
			XmlFileManager.TogglePlugin(builtMemberInStructure, ActionInvoker.TogglePlugin(ref checkMemberId));
			// The record is added to the connection point's member collection, and the design
			// member is then linked back to the new connection point.
			IconTree.TogglePlugin(XmlFileInfo.TogglePlugin(newConnectionPoint), builtMemberInStructure);
			VectorInfo.TogglePlugin(designMember, newConnectionPoint);

			// The edited design member is written back into its container under its own key.
			NodeManagerWindowDictionary.TogglePlugin(rStorage.GetContainer<IDesignMemberInSubStructure>(), designMember, ContextSerializer.TogglePlugin(designMember));
			// The substructure geometry named in add is given the new connection point and then
			// stored under its key, cast to IModelItem for the lookup.
			ISubStructureGeometry subgeom = DockingPaneTableWindowDictionary.TogglePlugin(ControlProviderWindowDictionary.TogglePlugin(add));
			PluginStack.TogglePlugin(subgeom, newConnectionPoint);
			ControlOptionsWindowDictionary.TogglePlugin(rStorage.GetContainer<ISubStructureGeometry>(), subgeom, ContextSerializer.TogglePlugin(subgeom as IModelItem));

			// Paths are derived from the project location in add. The connection file path joins
			// the project folder with a formatted name that contains the connection point's key.
			ProjectLocationInfo projectLocation = FunctionInvoker.TogglePlugin(ControlSerializerWindowDictionary.TogglePlugin(add));
			string projectPath = Options.QuotePackage(projectLocation);
			string projectFolder = ActivatorType.TogglePlugin(projectPath);
			string settingsSourceFolder = SymbolSet.TogglePlugin(projectLocation, ContextSerializer.TogglePlugin(subgeom as IModelItem));
			string connectionFilePath = BuilderStack.TogglePlugin(projectFolder, XmlFileContext.TogglePlugin(XmlFileScope.TogglePlugin(5239), (object)ContextSerializer.TogglePlugin(newConnectionPoint)));

			// Input data are filled from rStorage and a value derived from the project in add.
			// They are passed with the file path, the new point and the settings folder under the
			// project settings directory.
			ServiceInputData inputData = ProcessEditorWindowDictionary.TogglePlugin();
			TemplateInfoWindowDictionary.TogglePlugin(inputData, ToolbarSettingsWindowDictionary.TogglePlugin(rStorage, ActivatorContext.TogglePlugin(ToolbarStack.TogglePlugin(ControlSerializerWindowDictionary.TogglePlugin(add)))));
			XmlFileResolver.TogglePlugin(connectionFilePath, newConnectionPoint, inputData, PathResolver.TogglePlugin(settingsSourceFolder, SyneLin.Constants.CCM_ProjectSettingsDir));
			// The connection point gets a value built from the project path and the connection
			// file path, and is then handed to a helper with a false flag.
			StubList.TogglePlugin(newConnectionPoint, SelectionAttribute.TogglePlugin(projectPath, connectionFilePath));
			ComponentHelperWindowDictionary.TogglePlugin(ControlSerializerWindowDictionary.TogglePlugin(add), newConnectionPoint, false);
			IconEventArgs.TogglePlugin(connectionFilePath);

			ChangeLogger currentChangeLog = DockingPaneWindowDictionary.TogglePlugin();
			// One change-log entry is recorded for the connection point; its third argument is
			// null here.
			PathTreeWindowDictionary.TogglePlugin(currentChangeLog, OutlineDictionaryWindowDictionary.TogglePlugin(ContextSerializer.TogglePlugin(newConnectionPoint), ComponentResolver.TogglePlugin(newConnectionPoint), null));
			return Tuple.Create<int, ContainerStorageImmutable, ChangeLogger>(ContextSerializer.TogglePlugin(newConnectionPoint), rStorage, currentChangeLog);
		}

        /// <summary>
        /// Builds member geometry from the existing connection's point to one or two points in add,
        /// wraps it in a member and a design member, adds supports, records the member on the
        /// connection and adds a point load to each load case.
        /// </summary>
        public Tuple<int, ContainerStorageImmutable, ChangeLogger> CreateDesignMemberInSubStructure(CreateDesignMemberInSubstructureParameters add, ContainerStorageImmutable currentStorage)
        {
            // The helper object holds the connection being edited and a cached predicate, bop; its
            // TogglePlugin methods act as filters for the FirstOrDefault calls further down.
            DeploymentDesigner.MethodSerializer methodSerializer = new DeploymentDesigner.MethodSerializer();
			ContainerStorageImmutable rStorage = RegistrySerializerWindowDictionary.TogglePlugin(currentStorage);
			GeomItemFactory3D geom3DFactory = ReferenceLoader.TogglePlugin(rStorage);
			StructureItemFactory structureFactory = StreamSerializer.TogglePlugin(rStorage);
			CheckMemberFactory checkMemberFactory = ServerSettings.TogglePlugin(rStorage);
			LoadingItemFactoryEC loadingFactory = XmlFileFactoryWindowDictionary.TogglePlugin(rStorage);
			methodSerializer.connection = ModelItemHelper.CreateShallowCopy<IConnectionPoint>(ToolboxResolverWindowDictionary.TogglePlugin(add));

			// The first segment runs from the start point in add to the connection's point, so the
			// connection sits at the end of this first segment.
			ComponentCollection.TogglePlugin(geom3DFactory, GroupScopeWindowDictionary.TogglePlugin(add));
			ILineSegment3D lastExisting = BuilderConverter.TogglePlugin(geom3DFactory, GroupScopeWindowDictionary.TogglePlugin(add), BuilderLoader.TogglePlugin(methodSerializer.connection));
			IPolyLine3D geomModel = VectorResolver.TogglePlugin(geom3DFactory);
			VectorScope.TogglePlugin(geomModel, lastExisting);
			IElement1D structuralMember = PcitureDesigner.TogglePlugin(structureFactory);
			PageOptions.TogglePlugin(structuralMember, lastExisting);
			ICrossSection crossSection = SymbolSerializerWindowDictionary.TogglePlugin(rStorage.GetContainer<ICrossSection>(), FunctionDesignerWindowDictionary.TogglePlugin(add));
			MethodManager.TogglePlugin(structuralMember, crossSection);
			PluginOptions.TogglePlugin(structuralMember, crossSection);
			IMember1D member1D = SolutionTree.TogglePlugin(structureFactory);
			ControlInfo.TogglePlugin(ConfigManager.TogglePlugin(member1D), structuralMember);
			// With a second point in add, a second segment from the connection's point to that
			// point is added to the same polyline. It gets its own element with the same
			// cross-section, so member1D ends up with two elements instead of one.
			if (AssemblyProviderWindowDictionary.TogglePlugin(add) != null)
			{
				ComponentCollection.TogglePlugin(geom3DFactory, AssemblyProviderWindowDictionary.TogglePlugin(add));
				lastExisting = BuilderConverter.TogglePlugin(geom3DFactory, BuilderLoader.TogglePlugin(methodSerializer.connection), AssemblyProviderWindowDictionary.TogglePlugin(add));
				VectorScope.TogglePlugin(geomModel, lastExisting);
				structuralMember = PcitureDesigner.TogglePlugin(structureFactory);
				PageOptions.TogglePlugin(structuralMember, lastExisting);
				MethodManager.TogglePlugin(structuralMember, crossSection);
				PluginOptions.TogglePlugin(structuralMember, crossSection);
				ControlInfo.TogglePlugin(ConfigManager.TogglePlugin(member1D), structuralMember);
			}
			// The polyline is set on member1D only after both segments have been added.
			AssemblySerializer.TogglePlugin(member1D, geomModel);

			IDesignMember checkMember = ViewFactoryWindowDictionary.TogglePlugin(checkMemberFactory);
			int checkMemberId;
			string checkMemberName;
			// When the flag in add is false, the name joins a generated prefix with a value
			// derived from the check member's key; when it is true, another generated name is
			// used.
			if (!ConditionScopeWindowDictionary.TogglePlugin(add))
			{
				string namePrefix = BitmapHelper.TogglePlugin();
				checkMemberId = ContextSerializer.TogglePlugin(checkMember);
				checkMemberName = DatabaseEventArgs.TogglePlugin(namePrefix, ActionInvoker.TogglePlugin(ref checkMemberId));
			}
			else
			{
				checkMemberName = PageProvider.TogglePlugin();
			}
			DirectoryConverter.TogglePlugin(checkMember, checkMemberName);
			SolutionStack.TogglePlugin(checkMember, member1D, null);

			// The design member refers to the check member, is marked Analyzed, takes member1D's
			// geometry and the flag from add, and is linked to the connection.
			IDesignMemberInSubStructure designMember = ActionSite.TogglePlugin(structureFactory);
			QueueService.TogglePlugin(designMember, checkMember);
			ConditionAttribute.TogglePlugin(designMember, ConnectedMemberType.Analyzed);
			OptionsToken.TogglePlugin(designMember, AssistantResolver.TogglePlugin(member1D));
			AddinTable.TogglePlugin(designMember, ConditionScopeWindowDictionary.TogglePlugin(add));
			VectorInfo.TogglePlugin(designMember, methodSerializer.connection);

			ISubStructureGeometry slopeX = DockingPaneTableWindowDictionary.TogglePlugin(ContextLayout.TogglePlugin(AspectInfoWindowDictionary.TogglePlugin(add)));
			StubScope.TogglePlugin(slopeX, designMember);

			// A start support and a start connection node are made only when add has a start point
			// and its flag is false. Both are placed at relative position 0 on member1D, and only
			// the support is added to the substructure geometry.
			if (GroupScopeWindowDictionary.TogglePlugin(add) != null)
			{
				if (!ConditionScopeWindowDictionary.TogglePlugin(add))
				{
					IStructurePointSupportNode startSupport = ResourceSite.TogglePlugin(structureFactory);
					SymbolFactory.TogglePlugin(startSupport, GroupScopeWindowDictionary.TogglePlugin(add));
					EmulatorToken.TogglePlugin(startSupport, TogglePlugin(StoreHelperWindowDictionary.TogglePlugin(member1D, 0d)));
					TogglePlugin(startSupport as ISupportGeneral);
					QueueList.TogglePlugin(slopeX, startSupport);
					IPointSupportNode startConnectionNode = BuilderToken.TogglePlugin(structureFactory);
					SymbolFactory.TogglePlugin(startConnectionNode, GroupScopeWindowDictionary.TogglePlugin(add));
					EmulatorToken.TogglePlugin(startConnectionNode, TogglePlugin(StoreHelperWindowDictionary.TogglePlugin(member1D, 0d)));
					TogglePlugin(startConnectionNode as ISupportGeneral);
					DirectoryScope.TogglePlugin(startConnectionNode);
				}
			}
			// The same steps as the start block, for the second point; when the flag in add is
			// true, neither block runs and no supports are made.
			if (AssemblyProviderWindowDictionary.TogglePlugin(add) != null)
			{
				if (!ConditionScopeWindowDictionary.TogglePlugin(add))
				{
					IStructurePointSupportNode endSupport = ResourceSite.TogglePlugin(structureFactory);
					SymbolFactory.TogglePlugin(endSupport, AssemblyProviderWindowDictionary.TogglePlugin(add));
					// The end support sits at relative position 1 on the member, and the end
					// connection node is placed at 1 as well.
					EmulatorToken.TogglePlugin(endSupport, TogglePlugin(StoreHelperWindowDictionary.TogglePlugin(member1D, 1d)));
					TogglePlugin(endSupport as ISupportGeneral);
					QueueList.TogglePlugin(slopeX, endSupport);
					IPointSupportNode endConnectionNode = BuilderToken.TogglePlugin(structureFactory);
					SymbolFactory.TogglePlugin(endConnectionNode, AssemblyProviderWindowDictionary.TogglePlugin(add));
					EmulatorToken.TogglePlugin(endConnectionNode, TogglePlugin(StoreHelperWindowDictionary.TogglePlugin(member1D, 1d)));
					TogglePlugin(endConnectionNode as ISupportGeneral);
					DirectoryScope.TogglePlugin(endConnectionNode);
				}
			}
			// The substructure geometry is stored only after any supports have been added to it.
			ControlOptionsWindowDictionary.TogglePlugin(rStorage.GetContainer<ISubStructureGeometry>(), slopeX, ContextSerializer.TogglePlugin(slopeX as IModelItem));

			ConnectedMember net = PcitureManager.TogglePlugin(methodSerializer.connection);
			TextFileStack.TogglePlugin(net, ContextSerializer.TogglePlugin(checkMember));
			PaneScope.TogglePlugin(net, checkMember);
			// The record's flag is true only when a second point exists, that is when the member
			// runs on past the connection.
			DialogManager.TogglePlugin(net, AssemblyProviderWindowDictionary.TogglePlugin(add) != null);
			checkMemberId = ContextSerializer.TogglePlugin(checkMember);
			XmlFileManager.TogglePlugin(net, ActionInvoker.TogglePlugin(ref checkMemberId));
			// The connection's member list is read, the new record is added, and the list is
			// written back to the connection.
			List<IConnectedMember> connectedMembers = EmulatorQueueWindowDictionary.TogglePlugin(XmlFileInfo.TogglePlugin(methodSerializer.connection));
			MenuItemDesignerWindowDictionary.TogglePlugin(connectedMembers, net);
			FileContextWindowDictionary.TogglePlugin(methodSerializer.connection, connectedMembers);

			// The first support node of the geometry that passes the helper's filter is removed
			// from both the geometry and the support-node container, but only when the flag in add
			// is false.
			IStructurePointSupportNode lastExisting3 = Enumerable.FirstOrDefault<IStructurePointSupportNode>(DockingPaneSite.TogglePlugin(slopeX), new Func<IStructurePointSupportNode, bool>(methodSerializer.TogglePlugin));
			if (lastExisting3 != null && !ConditionScopeWindowDictionary.TogglePlugin(add))
			{
				NodeInfoWindowDictionary.TogglePlugin(slopeX, ContextSerializer.TogglePlugin(lastExisting3));
				DeploymentSerializerWindowDictionary.TogglePlugin(rStorage.GetContainer<IStructurePointSupportNode>(), ContextSerializer.TogglePlugin(lastExisting3));
			}
			ActionFactoryWindowDictionary.TogglePlugin(rStorage.GetContainer<IConnectionPoint>(), methodSerializer.connection, ContextSerializer.TogglePlugin(methodSerializer.connection));
			if (ConditionScopeWindowDictionary.TogglePlugin(add))
			{
				// With the flag set, a helper is called with the storage, the connection and a new
				// ChangeLogger; that logger is not the one returned.
				TogglePlugin((IContainerStorage)rStorage, methodSerializer.connection, DockingPaneWindowDictionary.TogglePlugin());
			}

			// Each load case of the substructure loading is handled in turn; j runs from 0 to one
			// less than the count read on each pass.
			ISubStructureLoading loading = ModelItemHelper.CreateShallowCopy<ISubStructureLoading>(Pane.TogglePlugin(AspectInfoWindowDictionary.TogglePlugin(add)));
			IContainer<IStructureLoadCase> loadCaseStorage = rStorage.GetContainer<IStructureLoadCase>();
			int j = 0;
			while (j < XmlFileStackWindowDictionary.TogglePlugin(BitmapContext.TogglePlugin(loading)))
			{
				IStructureLoadCase loadCase = ModelItemHelper.CreateShallowCopy<IStructureLoadCase>(EmulatorCollectionWindowDictionary.TogglePlugin(BitmapContext.TogglePlugin(loading), j));
				// Enumerable.ToList builds new lists from the load case's two load collections, so
				// later additions go to these lists.
				QueueManagerWindowDictionary.TogglePlugin(loadCase, Enumerable.ToList<IPointLoadOnLine>(BookmarkType.TogglePlugin(loadCase)));
				ActionInvokerWindowDictionary.TogglePlugin(loadCase, Enumerable.ToList<ILoadOnLine>(PartitionTree.TogglePlugin(loadCase)));
				// Each load case gets one new point load, or two in the branch where the second
				// check on net succeeds.
				IPointLoadOnLine loadOnLine = ResourceTypeWindowDictionary.TogglePlugin(loadingFactory);
				if (ConditionScopeWindowDictionary.TogglePlugin(add))
				{
					// The predicate is created on first use and kept in bop, so one delegate
					// serves every pass of the loop.
					IDesignMemberInSubStructure stub = Enumerable.FirstOrDefault<IDesignMemberInSubStructure>(Enumerable.Where<IDesignMemberInSubStructure>(Menu.TogglePlugin(ContextLayout.TogglePlugin(AspectInfoWindowDictionary.TogglePlugin(add))), methodSerializer.bop ?? (methodSerializer.bop = new Func<IDesignMemberInSubStructure, bool>(methodSerializer.TogglePlugin))));
					IPolyLine3D idealizedGeometry;
					if (stub == null)
					{
						idealizedGeometry = null;
					}
					else
					{
						idealizedGeometry = ConfigProvider.TogglePlugin(stub);
					}
					IPolyLine3D stubCenterLine = idealizedGeometry;
					// A load case is added to storage in this branch only when a matching member
					// with a centre line was found; otherwise the load is not attached and the
					// case is not stored.
					if (stubCenterLine != null)
					{
						PluginService.TogglePlugin(loadOnLine, stubCenterLine);
						ISegment3D firstSegment = Enumerable.FirstOrDefault<ISegment3D>(XmlFile.TogglePlugin(stubCenterLine));
						IPoint3D lefLoadPoint;
						if (firstSegment == null)
						{
							lefLoadPoint = null;
						}
						else
						{
							lefLoadPoint = NodeContext.TogglePlugin(firstSegment);
						}
						// The load position is 0 when the centre line's first segment yields, by
						// ==, the connection's point, and 1 in every other case, including when
						// there is no segment.
						SolutionService.TogglePlugin(loadOnLine, !(lefLoadPoint == BuilderLoader.TogglePlugin(methodSerializer.connection)) ? 1 : 0);
						DockingPaneToken.TogglePlugin(BookmarkType.TogglePlugin(loadCase), loadOnLine);
						ImageConverterWindowDictionary.TogglePlugin(loadCaseStorage, loadCase, ContextSerializer.TogglePlugin(loadCase));
					}
				}
				else
				{
					// The load is placed on member1D's geometry at position 0. When the check on
					// net returns true, a second load is added at position 1, so the case ends up
					// with two loads.
					PluginService.TogglePlugin(loadOnLine, AssistantResolver.TogglePlugin(member1D));
					SolutionService.TogglePlugin(loadOnLine, 0d);
					DockingPaneToken.TogglePlugin(BookmarkType.TogglePlugin(loadCase), loadOnLine);
					if (DomainListWindowDictionary.TogglePlugin(net))
					{
						loadOnLine = ResourceTypeWindowDictionary.TogglePlugin(loadingFactory);
						PluginService.TogglePlugin(loadOnLine, AssistantResolver.TogglePlugin(member1D));
						SolutionService.TogglePlugin(loadOnLine, 1d);
						DockingPaneToken.TogglePlugin(BookmarkType.TogglePlugin(loadCase), loadOnLine);
					}
					ImageConverterWindowDictionary.TogglePlugin(loadCaseStorage, loadCase, ContextSerializer.TogglePlugin(loadCase));
				}
				j++;
			}
			// The loading is written back once, after all its load cases have been handled.
			DatabaseEditorWindowDictionary.TogglePlugin(rStorage.GetContainer<ISubStructureLoading>(), loading, ClientList.TogglePlugin(loading));
			ChangeLogger currentChangeLog = DockingPaneWindowDictionary.TogglePlugin();
            // The change-log entry refers to the connection point and carries a text from
            // XmlFileScope, not null as in CreateConnectionPointRel.
            PathTreeWindowDictionary.TogglePlugin(currentChangeLog, OutlineDictionaryWindowDictionary.TogglePlugin(ContextSerializer.TogglePlugin(methodSerializer.connection), ComponentResolver.TogglePlugin(methodSerializer.connection), XmlFileScope.TogglePlugin(25874)));
            // The returned int is the new design member's key, not the key of the connection.
            return Tuple.Create<int, ContainerStorageImmutable, ChangeLogger>(ContextSerializer.TogglePlugin(designMember), rStorage, currentChangeLog);
		}

		/// <summary>
		/// Members are handled in the order given in del, and every call adds to the same change
		/// log, which is returned with rStorage.
		/// </summary>
		public ValueTuple<ContainerStorageImmutable, ChangeLogger> DeleteDesignMembersInSubStructure(DeleteDesignMembersInSubstructureParameters del, ContainerStorageImmutable currentStorage)
		{
			ContainerStorageImmutable rStorage = RegistrySerializerWindowDictionary.TogglePlugin(currentStorage);
			ChangeLogger currentChangeLog = DockingPaneWindowDictionary.TogglePlugin();
			foreach (int memberId in GroupSerializerWindowDictionary.TogglePlugin(del))
			{
				// Each call also gets the same second value from del, so all listed members are
				// handled the same way.
				this.TogglePlugin(memberId, OptionsContextWindowDictionary.TogglePlugin(del), rStorage, currentChangeLog);
			}
			return new ValueTuple<ContainerStorageImmutable, ChangeLogger>(rStorage, currentChangeLog);
		}
	}
}
