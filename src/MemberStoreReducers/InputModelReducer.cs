/*
 * Reduces an InputModel for one action. Open, assign and create project actions return a model
 * built from the action alone, close returns null, and three settings actions pass the current
 * model to InstanceHolder134.Call with one slot filled. Every other action goes to StorageReducer
 * with the model's storage. Unless the action is ReloadLibItemsAction, a library reload may then
 * run against the project. A new model is built only when the storage or the calculation settings
 * differ from the current ones; otherwise the same inputModel instance is returned.
 */
using GALVENO.StructModel;
using SyneLin;
using PrideZa;
using PrideZa.SMemberModel;
using PrideZa.SMemberStore.Actions;
using PrideZa.SMemberStore.States;
using PrideZa.Structure;
using PrideZa.Structure.Presentation;
using PrideZa.Structure.Services.CalculationSettings;
using Redux;

namespace MemberStoreReducers
{
	internal class InputModelReducer
	{
		/// <summary>
		/// Owns its own action-type dispatch table, built once per InputModelReducer.
		/// </summary>
		private readonly StorageReducer storageReducer = new StorageReducer();

		/// <summary>
		/// Checks run in order, and the early returns skip the storage reducer entirely.
		/// iLibEntityReposFactory may be null, which turns off the reload step; ideaProject is only
		/// read inside that step.
		/// </summary>
		internal InputModel Reduce(InputModel inputModel, IAction action, ChangeLogger logger, ILibEntityReposFactory iLibEntityReposFactory, IIdeaProject ideaProject)
		{
			OpenProjectAction openProjectAction;
			if ((openProjectAction = (action as OpenProjectAction)) != null)
			{
				return SharedInstanceHolder07.Invoke(openProjectAction);
			}
			AssignProjectAction assignProjectAction;
			if ((assignProjectAction = (action as AssignProjectAction)) != null)
			{
				return SingletonHolder025.Invoke(assignProjectAction);
			}
			CreateProjectAction createProjectAction;
			if ((createProjectAction = (action as CreateProjectAction)) != null)
			{
				return InstanceHolder040.Invoke(createProjectAction);
			}
			bool flag = action is CloseProjectAction;
			if (flag)
			{
				// A null result clears the model, so callers must accept a null state after
				// closing.
				return null;
			}
			SetCurrentSubStructureId setCurrentSubStructureId;
			if ((setCurrentSubStructureId = (action as SetCurrentSubStructureId)) != null)
			{
				InputModel inputModel2 = inputModel;
				int num = Marker051.Invoke(setCurrentSubStructureId);
				StructureModelType? value = null;
				return InstanceHolder134.Call(inputModel2, null, num, value, null, null, null);
			}
			SetStructureModelTypeAction setStructureModelTypeAction;
			if ((setStructureModelTypeAction = (action as SetStructureModelTypeAction)) != null)
			{
				InputModel inputModel3 = inputModel;
				StructureModelType? structureModelType = null;
				// The nullable starts empty and is filled by ref from the action's value before
				// being passed on.
				SingletonHolder022.Call(ref structureModelType, InstanceHolder59.Invoke(setStructureModelTypeAction));
				return InstanceHolder134.Call(inputModel3, null, null, structureModelType, null, null, null);
			}
			ModifyReportSetupAction modifyReportSetupAction;
			if ((modifyReportSetupAction = (action as ModifyReportSetupAction)) != null)
			{
				InputModel inputModel4 = inputModel;
				int? currentCrossSectionId = null;
				ReportSettings reportSettings = SharedHolder027.Invoke(modifyReportSetupAction);
				StructureModelType? structureModelType2 = null;
				return InstanceHolder134.Call(inputModel4, null, currentCrossSectionId, structureModelType2, reportSettings, null, null);
			}
			// The result is compared below against the old storage to decide whether anything
			// changed.
			ContainerStorageImmutable newStorage = this.storageReducer.Reduce(Sentinel89.Invoke(inputModel), action, logger);
			// ReloadLibItemsAction is handled in StorageReducer by LibraryReloadReducer, so the
			// reload check is skipped for it here.
			bool flag2 = !(action is ReloadLibItemsAction);
			if (flag2)
			{
				ILibEntityReposFactory iLibEntityReposFactory2 = iLibEntityReposFactory;
				if (iLibEntityReposFactory2 != null)
				{
					// A repository is created only when NeedsReload reports a difference between
					// the new and old storage.
					if (LibraryReloadChecker.NeedsReload(newStorage, Sentinel89.Invoke(inputModel)))
					{
						ILibEntityRepository libEntityRepository = SingletonHolder075.Invoke(iLibEntityReposFactory2, string.Empty, newStorage, Sentinel64.Invoke(InstanceHolder039.Invoke(ideaProject)));
						// The finally block disposes the repository even if handing it to the
						// project throws.
						try
						{
							SharedInstanceHolder25.Invoke(libEntityRepository, Sentinel12.Invoke(SharedInstanceHolder13.Invoke(ideaProject)));
							SharedHolder112.Invoke(ideaProject, libEntityRepository);
						}
						finally
						{
							if (libEntityRepository != null)
							{
								InstanceHolder54.DisposeEnumerator(libEntityRepository);
							}
						}
					}
				}
			}
			// This starts as the current settings and is replaced only by
			// ModifyCalculationSettingsAction.
			CalculationSettings calcSettings = SharedHolder044.Invoke(inputModel);
			ModifyCalculationSettingsAction modifyCalculationSettingsAction;
			if ((modifyCalculationSettingsAction = (action as ModifyCalculationSettingsAction)) != null)
			{
				calcSettings = InstanceHolder77.Invoke(modifyCalculationSettingsAction);
			}
			// For example, an action with no registered applier returns the same storage; without
			// a settings change, the original model is returned untouched.
			if (newStorage != Sentinel89.Invoke(inputModel) || calcSettings != SharedHolder044.Invoke(inputModel))
			{
				InputModel inputModel5 = inputModel;
				IStructuralModel structuralModel = Indigo.Call(newStorage);
				CalculationSettings calculationSettings = calcSettings;
				int? currentCrossSectionId = null;
				StructureModelType? structureModelType3 = null;
				// The structural model is rebuilt from the new storage, and the remaining slots
				// stay null.
				return InstanceHolder134.Call(inputModel5, calculationSettings, currentCrossSectionId, structureModelType3, null, structuralModel, null);
			}
			return inputModel;
		}
	}
}
