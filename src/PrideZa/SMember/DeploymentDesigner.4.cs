/*
 * Edits the substructure model by building new storage snapshots and reporting what changed in a
 * ChangeLogger. Deleting a load case clones the storage, removes the case, strips its line and
 * point loads from the owning loading, drops the case from that loading's check items, and then
 * collects the changes from both containers. Static helpers copy loads from one load case into
 * another with sequential new ids, and build names that are not yet used. The reinforcement
 * methods update stirrup patterns or regenerate 3D reinforcement, and the batch form passes each
 * resulting storage into the next call.
 */
using CI.Common;
using CI.DataModel;
using GALVENO.StructModel;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using Microsoft.Extensions.DependencyInjection;
using System;
using PrideZa.Common;
using PrideZa.Plugin;

using PrideZa.SMemberModel;
using PrideZa.SMemberStore.Selectors;
using PrideZa.SMemberStore.Services;
using PrideZa.SMemberStore.States;
using PrideZa.StructureConversion.Transformation;
using PrideZa.StructureOperation;
using PrideZa.StructModelConversion;
using PrideZa.Structure;

using System.Collections.Generic;
using System.Linq;
using PrideZa.SMember.Reinforcement;
using CI.CrossSection;

namespace PrideZa.SMember
{
	internal partial class DeploymentDesigner : ISubStructureService
	{
		/// <summary>
		/// Returns the id of a neighbouring load case to make active, the new storage and the
		/// logged changes; all container edits go through the containers taken from newStorage.
		/// </summary>
		public (int ActiveLoadingId, ContainerStorageImmutable newContainerStorage, ChangeLogger changeLogger) DeleteLoadCase(int loadingId, int loadCaseId, ContainerStorageImmutable currentStorage)
		{
			reasonCache.Info($"Delete LoadCase(loadingId: {loadingId}, loadCaseId: {loadCaseId})");

			ContainerStorageImmutable newStorage = currentStorage.CloneToNewStorageWithoutData();

			// loading to delete 
			IContainer<ISubStructureLoading> loadingContainerClone = newStorage.GetContainer<ISubStructureLoading>();
			ISubStructureLoading loading = null;
			if (loadingContainerClone.TryGetValue(loadingId, out ISubStructureLoading o))
			{
				loading = o as ISubStructureLoading;
			}

			// load case to delete 
			IContainer<IStructureLoadCase> loadCaseContainerClone = newStorage.GetContainer<IStructureLoadCase>();

			// Stays -1 when there is at most one load case. Otherwise it takes the next id, or the
			// previous one if the deleted case is last: for ids [3,5,8], deleting 8 (index 2,
			// last) picks 5, and deleting 3 (index 0) also picks 5. An id that is not in the list
			// gives IndexOf -1, so the first id is picked.
			int activeLoadingId = -1;
			var loadCases = loadCaseContainerClone.Select(x => x.Id).ToList();
			if (loadCases.Count() > 1)
			{
				// there must be always to be at least 1 loading
				int currentId = loadCases.IndexOf(loadCaseId);
				activeLoadingId = loadCases[currentId == loadCases.Count() - 1 ? currentId - 1 : currentId + 1];
			}

			// The case is fetched before it is removed from the container, so its loads can still
			// be stripped from the loading below.
			loadCaseContainerClone.TryGetValue(loadCaseId, out IStructureLoadCase loadCase);

			bool isDeleteLoadSuccess = loadCaseContainerClone.Remove(loadCaseId);

			// remove load on members and on ssl
			bool isDeleteLoadFromLoadingSuccess = this.RemoveLoadFromLoadCase(loading, loadCase);

			// Writes the edited loading back into the cloned container before its check entries
			// are removed from the same container.
			loadingContainerClone.Update(loading);

			// remove from checks
			bool isRemoveFromCheckSuccess = this.RemoveFromCheck(loadingId, loadCaseId, loadingContainerClone);

			ChangeLogger changeLogger = new ChangeLogger();
			// Changes from both cloned containers go into one logger, which is tagged as a Load
			// operation.
			foreach (ChangedData<IStructureLoadCase> data in loadCaseContainerClone.ToChangedData())
			{
				changeLogger.AddChangedData(data);
			}

			foreach (ChangedData<ISubStructureLoading> data in loadingContainerClone.ToChangedData())
			{
				changeLogger.AddChangedData(data);
			}

			changeLogger.AddOperationInfo(new OperationInfo(OperationInfo.OpCode.Load));

			return (activeLoadingId, newStorage, changeLogger);
		}

		/// <summary>
		/// Removes given load cases from all checks
		/// Change is then in loadingContainer clone - where also other methods modify loading container clone
		/// </summary>
		/// <param name="loadingId"></param>
		/// <param name="loadCaseId"></param>
		/// <param name="loadingContainerClone"></param>
		/// <returns></returns>
		private bool RemoveFromCheck(int loadingId, int loadCaseId, IContainer<ISubStructureLoading> loadingContainerClone)
		{
			bool removeWasDone = false;
			if (loadingContainerClone.TryGetValue(loadingId, out ISubStructureLoading loading))
			{
				// Removes the entry keyed by the load case id; the result is false if the loading
				// had no such entry.
				removeWasDone = loading.LoadingAndLoadCaseItems.Remove(loadCaseId);
				loadingContainerClone.Update(loading);
			}
			
			return removeWasDone;
		}

	
		/// <summary>
		/// Each line load and point load is deleted from the loading and then removed from the
		/// case's own child list; the method returns true whatever was removed.
		/// </summary>
		private bool RemoveLoadFromLoadCase(ISubStructureLoading loading, IStructureLoadCase loadCase)
		{
			foreach (ILoadOnLine lineLoad in loadCase.ChildrenLoadOnLine())
			{
				ILoadOnLine loadOnLineNew = loading.DeleteLoad(lineLoad);
				loadCase.ChildrenLoadOnLines.Remove(lineLoad);
			}

			foreach (IPointLoadOnLine load in loadCase.ChildrenPointLoadOnLine())
			{
				IPointLoad pointLoadNew = loading.DeleteLoad(load);
				loadCase.ChildrenPointLoadOnLines.Remove(load);
			}

			return true;
		}

		/// <summary>
		/// Copies all loads on line of the source load case into the target load case with new ids
		/// </summary>
		private static void CopyLoadsOnLine(int lastLoadId, IStructureLoadCase sourceLoadCase, IStructureLoadCase targetLoadCase, ILoadingItemFactory factory)
		{
			// lastLoadId is passed by value, so the new ids run lastLoadId+1, +2 and so on (10
			// with three loads gives 11, 12, 13), and the caller's counter is not advanced.
			foreach (ILoadOnLine load in sourceLoadCase.ChildrenLoadOnLines)
			{
				ILoadOnLine newLoad = factory.CreateLoadOnLine();
				newLoad.Direction = load.Direction;
				newLoad.LoadType = load.LoadType;
				newLoad.Name = load.Name;
				newLoad.Id = ++lastLoadId;
				newLoad.CoordinateSystem = load.CoordinateSystem;
				newLoad.Location = load.Location;
				newLoad.IsRelative = load.IsRelative;
				newLoad.IsProjected = load.IsProjected;
				newLoad.StartPosition = load.StartPosition;
				newLoad.EndPosition = load.EndPosition;
				newLoad.StartValue = load.StartValue;
				newLoad.EndValue = load.EndValue;
				newLoad.StartEccentricityY = load.StartEccentricityY;
				newLoad.StartEccentricityZ = load.StartEccentricityZ;
				newLoad.EndEccentricityY = load.EndEccentricityY;
				newLoad.EndEccentricityZ = load.EndEccentricityZ;
				// Only the listed properties are copied onto the factory-made load; anything else
				// keeps the factory's values.
				targetLoadCase.ChildrenLoadOnLines.Add(newLoad);
			}
		}

		/// <summary>
		/// Copies all point loads on line of the source load case into the target load case with new ids
		/// </summary>
		private static void CopyPointLoadsOnLine(int lastLoadId, IStructureLoadCase sourceLoadCase, IStructureLoadCase targetLoadCase, ILoadingItemFactory factory, bool skipLoadValues)
		{
			foreach (IPointLoadOnLine load in sourceLoadCase.ChildrenPointLoadOnLines)
			{
				IPointLoadOnLine newLoad = factory.CreatePointLoadOnLine();
				newLoad.CoordinateSystem = load.CoordinateSystem;
				newLoad.IsRelative = load.IsRelative;
				newLoad.Position = load.Position;
				newLoad.Name = load.Name;
				// Ids are numbered the same way as in CopyLoadsOnLine, starting from the
				// lastLoadId passed in.
				newLoad.Id = ++lastLoadId;
				// When skipLoadValues is true, only position, coordinate system and name are
				// copied; forces, moments and eccentricities keep the factory defaults.
				if (!skipLoadValues)
				{
					newLoad.Fx = load.Fx;
					newLoad.Fy = load.Fy;
					newLoad.Fz = load.Fz;
					newLoad.Mx = load.Mx;
					newLoad.My = load.My;
					newLoad.Mz = load.Mz;
					newLoad.EccentricityY = load.EccentricityY;
					newLoad.EccentricityZ = load.EccentricityZ;
				}

				targetLoadCase.ChildrenPointLoadOnLines.Add(newLoad);
			}
		}

		/// <summary>
		/// Returns the base name with the first index which is not used in existing names
		/// </summary>
		private static string GetUniqueName(string baseName, int index, IEnumerable<string> existingNames)
		{
			// Tries index, then index+1, index+2 and so on. For baseName "LC", index 2 and
			// existing {"LC2","LC3"}: LC2 is taken, LC3 is taken, so LC4 is returned.
			string name = baseName + index.ToString();
			int offset = 1;
			while (existingNames.Contains(name))
			{
				int nextIndex = index + offset;
				name = baseName + nextIndex.ToString();
				offset++;
			}

			return name;
		}

		#region Steel reinforcement

		public Tuple<ContainerStorageImmutable, ChangeLogger> UpdateStirrupPattern(int stirrupId, IRebarStirrupPatternCollection patterns, ContainerStorageImmutable currentStorage)
		{
			ContainerStorageImmutable newStorage = currentStorage.CloneToNewStorageWithoutData();
			// The new storage is registered with OriginalDataManager before the patterns are
			// written into it.
			OriginalDataManager.OriginalDataManager.Add(newStorage);

			ChangeLogger changeLogger = new ChangeLogger();

			IRebarStirrups rebarStirrups = this.UpdatePatterns(stirrupId, newStorage, patterns);

			// A change entry is logged only when UpdatePatterns returns stirrups; otherwise the
			// new storage is still returned, with an empty logger.
			if (rebarStirrups != null)
			{
				changeLogger.AddChangedData(new ChangedData(stirrupId, rebarStirrups.GetType(), string.Empty));
			}
			
			return new Tuple<ContainerStorageImmutable, ChangeLogger>(newStorage, changeLogger);
		}

		public Tuple<ContainerStorageImmutable, ChangeLogger> Update3DReinforcement(IReinforcedDesignMember reinforcedDesignMemberBase, IMember1D member1D, ContainerStorageImmutable currentStorage, bool forceUpdate)
		{
			// no reinforcedDesignMemberBase so nothing to generate
			if (reinforcedDesignMemberBase == null)
			{
				// Returns the caller's own storage unchanged with an empty logger, so nothing is
				// cloned.
				return new Tuple<ContainerStorageImmutable, ChangeLogger>(currentStorage, new ChangeLogger());
			}
			
			// Delegates by id, passing member1D and true as the last argument, whereas the list
			// overload passes null and false.
			return this.Update3DReinforcement(reinforcedDesignMemberBase.Id, member1D, currentStorage, forceUpdate, true);
		}
		
		public Tuple<ContainerStorageImmutable, ChangeLogger> Update3DReinforcement(IList<int> reinforcedDesignMemberBaseIds, ContainerStorageImmutable currentStorage, bool forceUpdate)
		{
			ChangeLogger changeLogger = new ChangeLogger();
			if (reinforcedDesignMemberBaseIds != null)
			{
				foreach (int reinforcedDesignMemberBaseId in reinforcedDesignMemberBaseIds)
				{
					// Each call receives the storage produced by the previous iteration, so
					// updates build on each other. Only CrucialDifferences are merged into the
					// combined logger; a null list returns the input storage with an empty logger.
					Tuple<ContainerStorageImmutable, ChangeLogger> retVal3DReinforcement = this.Update3DReinforcement(reinforcedDesignMemberBaseId, null, currentStorage, forceUpdate, false);
					currentStorage = retVal3DReinforcement.Item1;
					foreach (var diff in retVal3DReinforcement.Item2.CrucialDifferences)
					{
						changeLogger.Add(diff);
					}
				}
			}

			return new Tuple<ContainerStorageImmutable, ChangeLogger>(currentStorage, changeLogger);
		}
		#endregion
	}
}
