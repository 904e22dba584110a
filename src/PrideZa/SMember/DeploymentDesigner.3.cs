/*
 * Adds and removes fire exposures in a substructure fire design, adds load cases to a substructure
 * loading, and places copies of point support nodes onto design-member positions. Each public
 * method gets a working storage from currentStorage through
 * RegistrySerializerWindowDictionary.TogglePlugin and edits only that storage. It looks up the
 * owning item by id, takes a shallow copy of it, changes the child containers, and then writes the
 * copy back. It then fills a fresh ChangeLogger with one entry for the owner and one for the
 * affected child. Each method returns an id, the working storage and the logger as a Tuple.
 */
using CI.Common.CheckMember;
using CI.CrossSection;
using CI.DataModel;
using CI.ProjectData;
using GALVENO.Services.Common;
using GALVENO.StructModel;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel.Structure.Connection;
using GALVENO.StructModel.Structure.FireExposure;
using GALVENO.StructModel.Structure.Options;
using PrideZa.SMemberModel;
using PrideZa.SMemberStore.States;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using CI.StructuralElements;
using GALVENO.StructModel.Supplements;
using GALVENO.StructModel.Supplements.Sources;
using PrideZa.Diagnostics;

namespace PrideZa.SMember
{
	/// <inheritdoc />
	internal partial class DeploymentDesigner : PrideZa.SMemberStore.Services.ISubStructureService
	{
		/// <summary>
		/// Places a shallow copy of each support node on the design member and adds the copy to the
		/// storage's IPointSupportNode container. A null supportNodes returns at once and changes
		/// nothing. For each node, PluginQueue computes a location on rsmMember.
		/// ClientServiceImageSerializer then looks for an IMember1D at that location with a 1e-10
		/// tolerance. Nodes with no member are skipped and get no copy and no log entry.
		/// </summary>
		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		private static void TogglePlugin(ContainerStorageImmutable storage, ChangeLogger changeLogger, IDesignMember designMember, IEnumerable<IPointSupportNode> supportNodes)
		{
			if (supportNodes == null) return;
			IContainer<IPointSupportNode> resultContainer = storage.GetContainer<IPointSupportNode>();
			DesignMemberWrapper rsmMember = OutlineOptions.TogglePlugin(designMember);
			IEnumerator<IPointSupportNode> enumerator = SymbolProviderWindowDictionary.TogglePlugin(supportNodes);
			// relative is declared outside the loop and is passed only by ref. It starts at 0, and
			// whatever a call leaves in it carries over to the next node.
			double relative = 0;
			try
			{
				while (ProcessDictionary.TogglePlugin(enumerator))
				{
					IPointSupportNode activeElement = RegistryStackWindowDictionary.TogglePlugin(enumerator);
					double currentLocation = PluginQueue.TogglePlugin(rsmMember, PartitionLoader.TogglePlugin(activeElement), false);
					// currentLocation goes in both as a value argument and as a ref argument, so
					// this call may overwrite the location it was given.
					GALVENO.StructModel.Structure.IMember1D member1D = ClientServiceImageSerializer.TogglePlugin(rsmMember, currentLocation, false, true, ref relative, ref currentLocation, 1e-10);
					if (member1D != null)
					{
						// Only the copy gets the new position, the log entry and the container
						// insert. activeElement is never passed to a setter here.
						IPointSupportNode clone = ModelItemHelper.CreateShallowCopy2(activeElement);
						EmulatorToken.TogglePlugin(clone, TogglePlugin(StoreHelperWindowDictionary.TogglePlugin(member1D, relative)));
						PathTreeWindowDictionary.TogglePlugin(changeLogger, OutlineDictionaryWindowDictionary.TogglePlugin(ContextSerializer.TogglePlugin(clone), ComponentResolver.TogglePlugin(clone), XmlFileScope.TogglePlugin(61736)));
						// The boolean result of the insert is discarded, so a failed insert goes
						// unnoticed here.
						bool _ = FunctionDictionaryWindowDictionary.TogglePlugin(resultContainer, clone, ContextSerializer.TogglePlugin(clone));
					}
				}
			}
			finally
			{
				// This runs on every exit from the loop, including exceptions thrown by the
				// helpers, so the enumerator is always handed to CommandAttribute.TogglePlugin.
				if (enumerator != null)
				{
					CommandAttribute.TogglePlugin(enumerator);
				}
			}
		}

		/// <inheritdoc/>
		public Tuple<int, ContainerStorageImmutable, ChangeLogger> CreateConcreteFireExposure(int fireDesignSubStructureId, int? sourceFireExposureId, ContainerStorageImmutable currentStorage)
		{
			// fireDesign stays null until ProcessTokenWindowDictionary fills it through the ref
			// argument with the design whose id is fireDesignSubStructureId.
			ISubStructureFireDesign fireDesign = null;
			ContainerStorageImmutable processedStorageClone = RegistrySerializerWindowDictionary.TogglePlugin(currentStorage);
			StructureItemFactory subStructureItemFactory = StreamSerializer.TogglePlugin(processedStorageClone);

			IContainer<ISubStructureFireDesign> containerWithDifference = processedStorageClone.GetContainer<ISubStructureFireDesign>();
			ProcessTokenWindowDictionary.TogglePlugin(containerWithDifference, fireDesignSubStructureId, ref fireDesign);
			// The owner is copied, changed and then written back at the
			// ToolboxInfoWindowDictionary call, not edited in place.
			fireDesign = ModelItemHelper.CreateShallowCopy(fireDesign);
			IContainer<IFireExposureInSubStructure> containerForNewFire = processedStorageClone.GetContainer<IFireExposureInSubStructure>();
			// The new id is 1 when ComponentInfo gives null or XmlFileInvoker gives 0 or less.
			// Otherwise it is one more than the value PageResolver returns, so a value of 4 gives
			// id 5.
			int nextFireId = (ComponentInfo.TogglePlugin(processedStorageClone) == null || XmlFileInvoker.TogglePlugin(ComponentInfo.TogglePlugin(processedStorageClone)) <= 0) ? 1 : (PageResolver.TogglePlugin(DeploymentResolverWindowDictionary.TogglePlugin(ComponentInfo.TogglePlugin(processedStorageClone))) + 1);
			// With a source id, this takes a shallow copy of the exposure with that Id in
			// fireDesign's list. Without one, it builds a new concrete exposure through
			// PartitionTreeWindowDictionary.
			IFireExposureInSubStructure nextElement = ((!ServerProvider.TogglePlugin(ref sourceFireExposureId)) ? PartitionTreeWindowDictionary.TogglePlugin(subStructureItemFactory) : ModelItemHelper.CreateShallowCopy(ServerOptionsImageSerializer.TogglePlugin(fireDesign).FirstOrDefault(x => x.Id == sourceFireExposureId)));
			// The id is set before the name because the name is built from nextFireId and from the
			// names already in the container.
			FileSerializer.TogglePlugin(nextElement, nextFireId);
			DirectoryConverter.TogglePlugin(nextElement, TogglePlugin(XmlFileScope.TogglePlugin(61779), nextFireId, containerForNewFire.Select((IFireExposureInSubStructure x) => x.Name)));
			// A copied exposure gets null through MenuConverterImageSerializer. A new one gets the
			// concrete defaults from the IConcreteFireExposure overload instead.
			if (ServerProvider.TogglePlugin(ref sourceFireExposureId))
			{
				MenuConverterImageSerializer.TogglePlugin(nextElement, null);
			}
			else
			{
				this.TogglePlugin(nextElement as IConcreteFireExposure, processedStorageClone.GetContainer<IProjectData>());
			}
			// The exposure is inserted into the container first and then linked into the design's
			// own list. Both steps are needed for the pair to stay consistent.
			bool flag = TextFileEventArgsWindowDictionary.TogglePlugin(containerForNewFire, nextElement, ContextSerializer.TogglePlugin(nextElement));
			BuilderInvokerWindowDictionary.TogglePlugin(ServerOptionsImageSerializer.TogglePlugin(fireDesign), nextElement);
			bool flag2 = ToolboxInfoWindowDictionary.TogglePlugin(containerWithDifference, fireDesign, NetworkList.TogglePlugin(fireDesign));
			// Each log entry is built by OutlineDictionaryWindowDictionary from an id, a
			// ComponentResolver value and a text resource. The first entry is for the design, the
			// second for the new exposure.
			ChangeLogger activeElement = DockingPaneWindowDictionary.TogglePlugin();
			PathTreeWindowDictionary.TogglePlugin(activeElement, OutlineDictionaryWindowDictionary.TogglePlugin(NetworkList.TogglePlugin(fireDesign), ComponentResolver.TogglePlugin(fireDesign), XmlFileScope.TogglePlugin(61786)));
			PathTreeWindowDictionary.TogglePlugin(activeElement, OutlineDictionaryWindowDictionary.TogglePlugin(ContextSerializer.TogglePlugin(nextElement), ComponentResolver.TogglePlugin(nextElement), XmlFileScope.TogglePlugin(61833)));
			ChangeLogger changeLogger = activeElement;
			// The first tuple item is the new exposure's id, the same value assigned to it above.
			return Tuple.Create(nextFireId, processedStorageClone, changeLogger);
		}

		/// <inheritdoc/>
		public Tuple<int, ContainerStorageImmutable, ChangeLogger> CreateSteelFireExposure(int fireDesignSubStructureId, int? sourceFireExposureId, ContainerStorageImmutable currentStorage)
		{
			// Follows the same steps in the same order as CreateConcreteFireExposure. The
			// differences are that a new exposure comes from PathWindowDictionary and is filled by
			// the ISteelFireExposure overload, which reads project data.
			ISubStructureFireDesign fireDesign = null;
			ContainerStorageImmutable processedStorageClone = RegistrySerializerWindowDictionary.TogglePlugin(currentStorage);
			StructureItemFactory subStructureItemFactory = StreamSerializer.TogglePlugin(processedStorageClone);

			IContainer<ISubStructureFireDesign> containerWithDifference = processedStorageClone.GetContainer<ISubStructureFireDesign>();
			ProcessTokenWindowDictionary.TogglePlugin(containerWithDifference, fireDesignSubStructureId, ref fireDesign);
			fireDesign = ModelItemHelper.CreateShallowCopy(fireDesign);
			IContainer<IFireExposureInSubStructure> containerForNewFire = processedStorageClone.GetContainer<IFireExposureInSubStructure>();
			int nextFireId = (ComponentInfo.TogglePlugin(processedStorageClone) == null || XmlFileInvoker.TogglePlugin(ComponentInfo.TogglePlugin(processedStorageClone)) <= 0) ? 1 : (PageResolver.TogglePlugin(DeploymentResolverWindowDictionary.TogglePlugin(ComponentInfo.TogglePlugin(processedStorageClone))) + 1);
			IFireExposureInSubStructure nextElement = ((!ServerProvider.TogglePlugin(ref sourceFireExposureId)) ? PathWindowDictionary.TogglePlugin(subStructureItemFactory) : ModelItemHelper.CreateShallowCopy(ServerOptionsImageSerializer.TogglePlugin(fireDesign).FirstOrDefault(x => x.Id == sourceFireExposureId)));
			FileSerializer.TogglePlugin(nextElement, nextFireId);
			DirectoryConverter.TogglePlugin(nextElement, TogglePlugin(XmlFileScope.TogglePlugin(61779), nextFireId, containerForNewFire.Select((IFireExposureInSubStructure x) => x.Name)));
			if (ServerProvider.TogglePlugin(ref sourceFireExposureId))
			{
				MenuConverterImageSerializer.TogglePlugin(nextElement, null);
			}
			else
			{
				this.TogglePlugin(nextElement as ISteelFireExposure, processedStorageClone.GetContainer<IProjectData>());
			}
			// Unlike the concrete variant, this method does not keep the insert result.
			TextFileEventArgsWindowDictionary.TogglePlugin(containerForNewFire, nextElement, ContextSerializer.TogglePlugin(nextElement));
			BuilderInvokerWindowDictionary.TogglePlugin(ServerOptionsImageSerializer.TogglePlugin(fireDesign), nextElement);
			bool flag = ToolboxInfoWindowDictionary.TogglePlugin(containerWithDifference, fireDesign, NetworkList.TogglePlugin(fireDesign));
			ChangeLogger activeElement = DockingPaneWindowDictionary.TogglePlugin();
			PathTreeWindowDictionary.TogglePlugin(activeElement, OutlineDictionaryWindowDictionary.TogglePlugin(NetworkList.TogglePlugin(fireDesign), ComponentResolver.TogglePlugin(fireDesign), XmlFileScope.TogglePlugin(61786)));
			PathTreeWindowDictionary.TogglePlugin(activeElement, OutlineDictionaryWindowDictionary.TogglePlugin(ContextSerializer.TogglePlugin(nextElement), ComponentResolver.TogglePlugin(nextElement), XmlFileScope.TogglePlugin(61833)));
			ChangeLogger changeLogger = activeElement;
			return Tuple.Create(nextFireId, processedStorageClone, changeLogger);
		}

		/// <summary>
		/// Removes an exposure from both the design's list and the container. It returns the
		/// ServerId of a neighbour in the container, or -1 when there is no neighbour.
		/// </summary>
		public Tuple<int, ContainerStorageImmutable, ChangeLogger> DeleteFireExposure(int fireDesignSubStructureId, int fireExposureId, ContainerStorageImmutable currentStorage)
		{
			ContainerStorageImmutable containerStorageImmutable = RegistrySerializerWindowDictionary.TogglePlugin(currentStorage);
			IContainer<ISubStructureFireDesign> containerInfo = containerStorageImmutable.GetContainer<ISubStructureFireDesign>();
			ISubStructureFireDesign result = null;
			bool flag = ProcessTokenWindowDictionary.TogglePlugin(containerInfo, fireDesignSubStructureId, ref result);
			result = ModelItemHelper.CreateShallowCopy(result);
			IContainer<IFireExposureInSubStructure> container = containerStorageImmutable.GetContainer<IFireExposureInSubStructure>();
			int value = -1;
			// list holds the ServerId of every exposure in the storage's container, not only those
			// of this design.
			List<int> list = container.Select((IFireExposureInSubStructure x) => x.ServerId).ToList();
			IFireExposureInSubStructure ret = null;
			// With one id or none, value stays -1. Otherwise, num is the position
			// MenuHelperWindowDictionary gives for fireExposureId. Position num+1 is read, or
			// num-1 when num is the last position. With three ids, num 2 reads position 1, and num
			// 0 also reads position 1.
			if (AssistantContextWindowDictionary.TogglePlugin(list) > 1)
			{
				int num = MenuHelperWindowDictionary.TogglePlugin(list, fireExposureId);
				value = ActionSettingsWindowDictionary.TogglePlugin(list, (num == AssistantContextWindowDictionary.TogglePlugin(list) - 1) ? (num - 1) : (num + 1));
			}
			// The exposure is fetched before it is removed so that the log entry below can still
			// pass it to ComponentResolver.
			ToolbarListWindowDictionary.TogglePlugin(container, fireExposureId, ref ret);
			// It is unlinked from the copied design first and then removed from the container by
			// id.
			MenuManagerWindowDictionary.TogglePlugin(ServerOptionsImageSerializer.TogglePlugin(result), ret);
			QueueTreeWindowDictionary.TogglePlugin(container, fireExposureId);
			bool flag2 = ToolboxInfoWindowDictionary.TogglePlugin(containerInfo, result, NetworkList.TogglePlugin(result));
			ChangeLogger activeElement = DockingPaneWindowDictionary.TogglePlugin();
			PathTreeWindowDictionary.TogglePlugin(activeElement, OutlineDictionaryWindowDictionary.TogglePlugin(NetworkList.TogglePlugin(result), ComponentResolver.TogglePlugin(result), XmlFileScope.TogglePlugin(61786)));
			// fireExposureId is logged directly because the item has already left the container.
			PathTreeWindowDictionary.TogglePlugin(activeElement, OutlineDictionaryWindowDictionary.TogglePlugin(fireExposureId, ComponentResolver.TogglePlugin(ret), XmlFileScope.TogglePlugin(61833)));
			ChangeLogger changeLogger = activeElement;
			return Tuple.Create(value, containerStorageImmutable, changeLogger);
		}

		/// <summary>
		/// Gives a new concrete exposure fixed starting values: 0.015, 20.0 passed through
		/// DirectoryConverterWindowDictionary, and four flags set to true. projectDataContainer is
		/// not read here.
		/// </summary>
		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		private void TogglePlugin(IConcreteFireExposure fireExposure, IContainer<IProjectData> projectDataContainer)
		{
			MenuItemQueueImageSerializer.TogglePlugin(fireExposure, 0.015);
			BookmarkTokenImageSerializer.TogglePlugin(fireExposure, DirectoryConverterWindowDictionary.TogglePlugin(20.0));
			PluginSetImageSerializer.TogglePlugin(fireExposure, true);
			PageInfoImageSerializer.TogglePlugin(fireExposure, true);
			OutlineResolverImageSerializer.TogglePlugin(fireExposure, true);
			AssemblyListImageSerializer.TogglePlugin(fireExposure, true);
		}

		/// <summary>
		/// Fills a new steel exposure from project data. It returns without changes when the
		/// container is empty or when the first project data is not IProjectDataSteel. Only the
		/// steel case sets a value from TextFileLoaderWindowDictionary and switches the calculation
		/// mode to FullFireResistanceAnalysis.
		/// </summary>
		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		private void TogglePlugin(ISteelFireExposure fireExposure, IContainer<IProjectData> projectDataContainer)
		{
			if (!Enumerable.Any(projectDataContainer))
			{
				return;
			}
			IProjectData projectData = Enumerable.FirstOrDefault(EditorAttributeImageSerializer.TogglePlugin(EditorEventArgsImageSerializer.TogglePlugin(projectDataContainer)));
			if (projectData != null && EditorResolver.TogglePlugin(projectData) is IProjectDataSteel projectDataSteel)
			{
				AssemblySiteImageSerializer.TogglePlugin(fireExposure, TextFileLoaderWindowDictionary.TogglePlugin(projectDataSteel));
				StoreTokenImageSerializer.TogglePlugin(fireExposure, FireDesignCalculationMode.FullFireResistanceAnalysis);
			}
		}

		/// <inheritdoc />
		public Tuple<int, ContainerStorageImmutable, ChangeLogger> CreateLoadCase(int loadingId, int? sourceLoadCaseId, ContainerStorageImmutable currentStorage)
		{
			// Uses the same pattern as the fire-exposure methods. The owner here is the
			// ISubStructureLoading with id loadingId, and it is copied and then written back near
			// the end.
			ContainerStorageImmutable processedStorageClone = RegistrySerializerWindowDictionary.TogglePlugin(currentStorage);
			LoadingItemFactoryEC loadItemFactory = XmlFileFactoryWindowDictionary.TogglePlugin(processedStorageClone);
			IContainer<ISubStructureLoading> containerWithDifference = processedStorageClone.GetContainer<ISubStructureLoading>();
			ISubStructureLoading result = null;
			bool flag = VectorInfoWindowDictionary.TogglePlugin(containerWithDifference, loadingId, ref result);
			result = ModelItemHelper.CreateShallowCopy(result);
			IContainer<IStructureLoadCase> containerLoadCase = processedStorageClone.GetContainer<IStructureLoadCase>();
			// The new load case's own id numbers its name and is the id returned.
			IStructureLoadCase nextElement = OptionsLayoutWindowDictionary.TogglePlugin(loadItemFactory);
			IStructureLoadCase newLoadCase = nextElement;
			string filePath = XmlFileScope.TogglePlugin(61888);
			int nextId = ContextSerializer.TogglePlugin(nextElement);
			IContainer<IStructureLoadCase> containerWithDifference2 = containerLoadCase;
			DirectoryConverter.TogglePlugin(newLoadCase, TogglePlugin(filePath, nextId, containerWithDifference2.Select((IStructureLoadCase x) => x.Name)));
			ChangeLogger activeElement;
			// When the loading already has load cases, the new case is derived from one of them.
			// Otherwise, point loads are generated from the substructure's design members.
			if (XmlFileStackWindowDictionary.TogglePlugin(BitmapContext.TogglePlugin(result)) > 0)
			{
				// newSignature is folded over every load case in the container, not only this
				// loading's cases. Each case contributes the highest Id among its IPointLoadOnLine
				// items, or 0 when it has none, combined through DriveManager.TogglePlugin.
				int newSignature = 0;
				IEnumerator<IStructureLoadCase> loadCaseEnumerator = NodeLoaderImageSerializer.TogglePlugin(containerLoadCase);
				try
				{
					while (ProcessDictionary.TogglePlugin(loadCaseEnumerator))
					{
						IStructureLoadCase item = CommandTypeImageSerializer.TogglePlugin(loadCaseEnumerator);
						newSignature = DriveManager.TogglePlugin(newSignature, (BitmapHelperWindowDictionary.TogglePlugin(BookmarkType.TogglePlugin(item)) > 0) ? BookmarkType.TogglePlugin(item).Max((IPointLoadOnLine x) => x.Id) : 0);
					}
				}
				finally
				{
					if (loadCaseEnumerator != null)
					{
						CommandAttribute.TogglePlugin(loadCaseEnumerator);
					}
				}
				// With a source id, the matching case in the loading is used, or the one at
				// position 0 when no Id matches. It is then passed to the two copy overloads, with
				// false and then with 0.
				if (ServerProvider.TogglePlugin(ref sourceLoadCaseId))
				{
					IStructureLoadCase structureLoadCase = BitmapContext.TogglePlugin(result).FirstOrDefault(x => x.Id == sourceLoadCaseId) ?? EmulatorCollectionWindowDictionary.TogglePlugin(BitmapContext.TogglePlugin(result), 0);
					ServerInvoker.TogglePlugin(nextElement, DomainResolver.TogglePlugin(structureLoadCase));
					TogglePlugin(newSignature, structureLoadCase, nextElement, loadItemFactory, false);
					TogglePlugin(0, structureLoadCase, nextElement, loadItemFactory);
				}
				else
				{
					// Without a source id, the case at position 0 is the template, and the
					// overload is called with true.
					IStructureLoadCase structureLoadCase2 = EmulatorCollectionWindowDictionary.TogglePlugin(BitmapContext.TogglePlugin(result), 0);
					TogglePlugin(newSignature, structureLoadCase2, nextElement, loadItemFactory, true);
				}
			}
			else
			{
				// loadingId is also used as the substructure Id. A null result takes the path that
				// adds no loads, as the comment below states.
				ISubStructure subStructure = processedStorageClone.GetContainer<ISubStructure>().FirstOrDefault(x => x.Id == loadingId);
				IContainer<IConnectionPoint> container = processedStorageClone.GetContainer<IConnectionPoint>();
				IList<IDesignMemberInSubStructure> members = subStructure == null ? new List<IDesignMemberInSubStructure>() : Menu.TogglePlugin(ContextLayout.TogglePlugin(subStructure));
				// source holds each connected member once, even when several design members share
				// it.
				IList<IConnectedMember> source = Enumerable.ToArray(members.SelectMany((IDesignMemberInSubStructure x) => x.ConnectedMembers).Distinct());
				// A missing substructure leaves the new load case without loads. The members
				// lookup above then gives an empty list.
				if (subStructure != null)
				{
					IEnumerator<IDesignMemberInSubStructure> memberEnumerator = ToolboxInfo.TogglePlugin(BuilderInvoker.TogglePlugin(ContextLayout.TogglePlugin(subStructure)));
					try
					{
						while (ProcessDictionary.TogglePlugin(memberEnumerator))
						{
							IDesignMemberInSubStructure tm = ToolbarEventArgs.TogglePlugin(memberEnumerator);
							// A design member with no connected member in source gets no load, and
							// its pointLoad is never created.
							IConnectedMember connMember = source.FirstOrDefault(x => tm.ConnectedMembers.Contains(x));
							if (connMember == null)
							{
								continue;
							}
							// The load is created before the branch. If the branch later hits the
							// continue below, this load is dropped without being added.
							IPointLoadOnLine pointLoad = ResourceTypeWindowDictionary.TogglePlugin(loadItemFactory);
							// Where Template.TogglePlugin holds, the load lies on the member's
							// polyline. Its position is 1.0 when the first segment's start point
							// differs from the connection's point, and 0.0 otherwise.
							if (Template.TogglePlugin(tm))
							{
								IReadOnlyDictionary<int, IConnectionPoint> connectionPoints = PageProviderWindowDictionary.TogglePlugin(container);
								IConnectionPoint rsmConnection = XmlFileEventArgsWindowDictionary.TogglePlugin(connectionPoints).FirstOrDefault(x => x.ConnectedMembers.Contains(connMember));
								IDesignMemberInSubStructure designMemberInSubStructure = members.FirstOrDefault(x => x.ConnectedMembers.Contains(connMember));
								if (designMemberInSubStructure == null)
								{
									continue;
								}
								CI.Geometry3D.IPolyLine3D selectedMemberCL = ConfigProvider.TogglePlugin(designMemberInSubStructure);
								PluginService.TogglePlugin(pointLoad, selectedMemberCL);
								CI.Geometry3D.ISegment3D firstSegment = XmlFile.TogglePlugin(selectedMemberCL).FirstOrDefault();
								CI.Geometry3D.IPoint3D startPoint = firstSegment == null ? null : NodeContext.TogglePlugin(firstSegment);
								CI.Geometry3D.IPoint3D connectionPoint = rsmConnection == null ? null : BuilderLoader.TogglePlugin(rsmConnection);
								// != compares the two IPoint3D references. Distinct objects with
								// equal coordinates give 1.0, and two nulls give 0.0.
								SolutionService.TogglePlugin(pointLoad, startPoint != connectionPoint ? 1.0 : 0.0);
								DockingPaneToken.TogglePlugin(BookmarkType.TogglePlugin(nextElement), pointLoad);
							}
							else
							{
								// In the other case, the load uses the first item's IMember1D at
								// position 0.0. A second load at 1.0 is added only when
								// BuilderService.TogglePlugin holds for the connected member.
								GALVENO.StructModel.Structure.IMember1D member1D = OutlineInfo.TogglePlugin(BitmapQueue.TogglePlugin(SymbolConverter.TogglePlugin(tm)), 0) as GALVENO.StructModel.Structure.IMember1D;
								PluginService.TogglePlugin(pointLoad, AssistantResolver.TogglePlugin(member1D));
								SolutionService.TogglePlugin(pointLoad, 0.0);
								DockingPaneToken.TogglePlugin(BookmarkType.TogglePlugin(nextElement), pointLoad);
								if (BuilderService.TogglePlugin(connMember))
								{
									pointLoad = ResourceTypeWindowDictionary.TogglePlugin(loadItemFactory);
									PluginService.TogglePlugin(pointLoad, AssistantResolver.TogglePlugin(member1D));
									SolutionService.TogglePlugin(pointLoad, 1.0);
									DockingPaneToken.TogglePlugin(BookmarkType.TogglePlugin(nextElement), pointLoad);
								}
							}
						}
					}
					finally
					{
						if (memberEnumerator != null)
						{
							CommandAttribute.TogglePlugin(memberEnumerator);
						}
					}
				}
			}
			// The new case is linked into the copied loading before that copy is written back into
			// the container.
			OutlineTable.TogglePlugin(BitmapContext.TogglePlugin(result), nextElement);
			DatabaseEditorWindowDictionary.TogglePlugin(containerWithDifference, result, ClientList.TogglePlugin(result));
			activeElement = DockingPaneWindowDictionary.TogglePlugin();
			PathTreeWindowDictionary.TogglePlugin(activeElement, OutlineDictionaryWindowDictionary.TogglePlugin(ClientList.TogglePlugin(result), ComponentResolver.TogglePlugin(result), XmlFileScope.TogglePlugin(38067)));
			// The entry for the new load case passes null where the other entries pass a text
			// resource.
			PathTreeWindowDictionary.TogglePlugin(activeElement, OutlineDictionaryWindowDictionary.TogglePlugin(ContextSerializer.TogglePlugin(nextElement), ComponentResolver.TogglePlugin(nextElement), null));
			ChangeLogger changeLogger = activeElement;
			return Tuple.Create(ContextSerializer.TogglePlugin(nextElement), processedStorageClone, changeLogger);
		}
	}
}
