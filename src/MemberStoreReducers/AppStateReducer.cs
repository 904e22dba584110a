/*
 * Computes the next non-persistent UI state of the member application from a dispatched action, in
 * the reducer style. Reduce tests the action type in turn, clones the state and any nested setup
 * it changes, and returns the new object, or the same instance when no branch matches. Creating,
 * assigning and opening a project set the material type from the model geometry. Switching
 * sub-structure selects a first load case or member and picks a solver type from the results held
 * in the separate member state. Drawing-setup changes are reported to the change logger, some as
 * diffs built later between the old and new objects.
 */
using CI.Common.Store.Actions;
using CI.DataModel;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using GALVENO.UI;
using SyneLin.WsLibCssService;
using PrideZa.SMemberStore.Actions;
using PrideZa.SMemberStore.States;
using PrideZa.SMemberStore.Tools;
using PrideZa.Structure;
using PrideZa.Structure.Presentation;
using Redux;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MemberStoreReducers
{
	internal static class AppStateReducer
	{
		/// <summary>
		/// Branches form one if-else chain, so only the first matching type applies. An action that
		/// is both a selection action and an IChangeModelAction is handled only by the earlier
		/// branch. The member state is only read, for its input model and results; the logger is
		/// only appended to.
		/// </summary>
		internal static AppStateNotPersistent Reduce(AppStateNotPersistent state, IAction action, ChangeLogger changeLogger, SMemberState sMemberState)
		{
			if(action is SetBusyStateAction setBusyAction)
			{
				state = state.Clone();
				state.IsBusy = setBusyAction.IsBusy;
			}
			else if (action is CreateProjectAction createProjectAction)
			{
				state = state.Clone();
				// Material type is derived from the geometry before anything else. It then decides
				// which rendering mode later model changes fall back to.
				state.MaterialType = GetMaterialType(createProjectAction.InputModel.SubStructure.Geometry);
				// The first load case is selected, or id -1 when the model has none.
				state.SelectedItem = new SelectedItem(GetFirstLoadCaseId(createProjectAction.InputModel), SelectedItemType.LoadCase, -1);
				state.ResultsDrawingSetup = state.ResultsDrawingSetup.Clone();
				ResultsDrawingSetup drawingSetup = state.ResultsDrawingSetup;
				// The solver type follows the model type: Model3D for 3D models and Model2D for
				// every other type.
				drawingSetup.AnalysisType = new SetupAnalysisType
				{
					SolverType = createProjectAction.InputModel.ModelType == StructureModelType.Model3D ? AnalysisModel.SolverAnalysisType.Model3D : AnalysisModel.SolverAnalysisType.Model2D,
					ModelType = createProjectAction.InputModel.ModelType
				};
			}
			else if (action is AssignProjectAction assignProjectAction)
			{
				state = state.Clone();
				// Same derivation as for a created project.
				state.MaterialType = GetMaterialType(assignProjectAction.InputModel.SubStructure.Geometry);
				state.SelectedItem = new SelectedItem(GetFirstLoadCaseId(assignProjectAction.InputModel), SelectedItemType.LoadCase, -1);
				state.ResultsDrawingSetup = state.ResultsDrawingSetup.Clone();
				ResultsDrawingSetup drawingSetup = state.ResultsDrawingSetup;
				drawingSetup.AnalysisType = new SetupAnalysisType
				{
					SolverType = assignProjectAction.InputModel.ModelType == StructureModelType.Model3D ? AnalysisModel.SolverAnalysisType.Model3D : AnalysisModel.SolverAnalysisType.Model2D,
					ModelType = assignProjectAction.InputModel.ModelType
				};
			}
			else if (action is OpenProjectAction openProjectAction)
			{
				state = state.Clone();
				// Opening only records the file name and material type; selection and both drawing
				// setups carry over unchanged.
				state.ProjectFileName = openProjectAction.FileName;
				state.MaterialType = GetMaterialType(openProjectAction.InputModel.SubStructure.Geometry);
			}
			else if (action is SetCurrentSubStructureId)
			{
				// The helper changes the state it is given, so it gets a clone.
				state = state.Clone();
				// The helper receives cloned setups and stores them on the state, so the previous
				// state's setups are never edited in place.
				SelectFirstItemOfSubStructure(state, state.ResultsDrawingSetup.Clone(), state.DrawingSetup.Clone(), sMemberState, changeLogger);
			}
			else if (action is SelectDesignItemAction selectDesignItemAction)
			{
				state = state.Clone();
				state.SelectedItem = selectDesignItemAction.SelectedItem;
				// Logs an entry keyed only by the state type, with no property details.
				changeLogger.Add(new ObjectDiff(0, state.GetType(), ""));
				// The results view follows a selected load case only when that id exists in the
				// current loading and the case is active; inactive or unknown ids leave the
				// results load case unchanged.
				if (selectDesignItemAction.SelectedItem.Type == SelectedItemType.LoadCase
					&& sMemberState.InputModel.SubStructure.Loading.LoadCases.Any(loadCase => loadCase.Id == selectDesignItemAction.SelectedItem.Id && loadCase.IsActive))
				{
					ResultsDrawingSetup resultsDrawingSetup = state.ResultsDrawingSetup.Clone();
					resultsDrawingSetup.LoadCaseId = selectDesignItemAction.SelectedItem.Id;
					state.ResultsDrawingSetup = resultsDrawingSetup;
				}

				// Selecting a result section narrows the concrete results to that one section by
				// turning off ShowAllSections.
				if (selectDesignItemAction.SelectedItem.Type == SelectedItemType.ResultSection)
				{
					ResultsDrawingSetup resultsDrawingSetup = state.ResultsDrawingSetup.Clone();
					ConcreteDrawingSettings concreteDrawingSettings = resultsDrawingSetup.ConcreteDrawingSettings;
					concreteDrawingSettings.ResultSectionId = selectDesignItemAction.SelectedItem.Id;
					concreteDrawingSettings.ShowAllSections = false;
					resultsDrawingSetup.ConcreteDrawingSettings = concreteDrawingSettings;
					state.ResultsDrawingSetup = resultsDrawingSetup;
				}
			}
			else if (action is IChangeModelAction || action is IReinforcementAction)
			{
				state = state.Clone();
				// All edits go to this clone, which replaces the results setup in one step at the
				// end of the branch.
				ResultsDrawingSetup drawingSetupTemp = state.ResultsDrawingSetup.Clone();
				if (action is IChangeModelAction)
				{
					// Only model changes clear shown result values; reinforcement actions keep
					// them.
					drawingSetupTemp.ResultsValues = false;
					drawingSetupTemp.IsResultSectionOfMemberChanged = false;
				}

				// results can't stay displayed for a changed model
				if (state.DrawingSetup.RenderingMode == RenderingMode.Results)
				{
					DrawingSetup drawingSetup = state.DrawingSetup.Clone();
					// Concrete models drop back to the reinforcement view and all others to the
					// structure view. The results type is cleared so no stale result is selected.
					drawingSetup.RenderingMode = state.MaterialType == MaterialType.Concrete ? RenderingMode.Reinforcement : RenderingMode.Structure;
					changeLogger.Add(new ObjectDiff(0, drawingSetup.GetType(), ""));
					state.DrawingSetup = drawingSetup;
					drawingSetupTemp.ResultsType = ResultsType.None;
				}

				// The solver type is read from the setup before this action. Any value other than
				// Model2D, Model3D or FrameNla is remapped: enum values from FrameNla through
				// FrameNlaLongTerm become FrameNla, and the rest become Model2D. For example,
				// FrameNlaLongTerm becomes FrameNla and its results type resets to None.
				AnalysisModel.SolverAnalysisType analysisType = state.ResultsDrawingSetup.AnalysisType.SolverType;
				if (analysisType != AnalysisModel.SolverAnalysisType.Model2D && analysisType != AnalysisModel.SolverAnalysisType.Model3D && analysisType != AnalysisModel.SolverAnalysisType.FrameNla)
				{
					AnalysisModel.SolverAnalysisType realAnalysisType = analysisType >= AnalysisModel.SolverAnalysisType.FrameNla && analysisType <= AnalysisModel.SolverAnalysisType.FrameNlaLongTerm
						? AnalysisModel.SolverAnalysisType.FrameNla
						: AnalysisModel.SolverAnalysisType.Model2D;

					drawingSetupTemp.AnalysisType = new SetupAnalysisType
					{
						SolverType = realAnalysisType,
						ModelType = drawingSetupTemp.AnalysisType.ModelType
					};
					drawingSetupTemp.ResultsType = ResultsType.None;
					changeLogger.Add(new ObjectDiff(0, drawingSetupTemp.GetType(), ""));
					changeLogger.Add(new ObjectDiff(0, drawingSetupTemp.GetType(), ""));
				}

				// Actions that carry their own selection replace it. Otherwise the selected item
				// is swapped for a new instance with the same content.
				if (action is ISelectionHolder selectionHolder)
				{
					state.SelectedItem = selectionHolder.SelectedItem;
				}
				else
				{
					state.SelectedItem = state.SelectedItem.Clone() as SelectedItem;
				}

				// If the deleted load case is the one shown in the results, the view switches to
				// the item the action names as next.
				if (action is DeleteLoadCaseAction deleteLoadCaseAction && state.ResultsDrawingSetup.LoadCaseId == deleteLoadCaseAction.LoadCaseId)
				{
					drawingSetupTemp.LoadCaseId = deleteLoadCaseAction.NextSelectedItem.Id;
					changeLogger.Add(new ObjectDiff(0, drawingSetupTemp.GetType(), ""));
				}

				state.ResultsDrawingSetup = drawingSetupTemp;
			}
			else if (action is AggregatedAction aggregatedAction)
			{
				// Only aggregated actions containing a cross-section assignment produce a new
				// state. In that case the selected item is replaced by an equal new instance, and
				// every other aggregated action returns the state unchanged.
				if (aggregatedAction.Any(a => a is AssignCrossSectionAction))
				{
					state = state.Clone();
					state.SelectedItem = state.SelectedItem.Clone() as SelectedItem;
				}
			}
			else if (action is SetDrawingSetupAction setDrawingSetupAction)
			{
				// The diff is built lazily, after state is reassigned below, so it is given the
				// setup from before this action.
				DrawingSetup oldDrawingSetup = state.DrawingSetup;
				changeLogger.Add(() => ObjectDiffTools.GetDifferences(oldDrawingSetup, setDrawingSetupAction.DrawingSetup));
				state = state.Clone();
				state.DrawingSetup = setDrawingSetupAction.DrawingSetup;
			}
			else if(action is SetResultsDrawingSetupAction setResultsDrawingSetupAction)
			{
				// Same pattern as above: the old setup is captured before reassignment so the
				// deferred diff compares it with the new one.
				ResultsDrawingSetup oldResultsDrawingSetup = state.ResultsDrawingSetup;
				changeLogger.Add(() => ObjectDiffTools.GetDifferences(oldResultsDrawingSetup, setResultsDrawingSetupAction.ResultsDrawingSetup));
				state = state.Clone();
				state.ResultsDrawingSetup = setResultsDrawingSetupAction.ResultsDrawingSetup;
				// Choosing a results type while another rendering mode is active switches the view
				// to results. The mode change is logged as its own diff.
				if (state.DrawingSetup.RenderingMode != RenderingMode.Results && state.ResultsDrawingSetup.ResultsType != ResultsType.None)
				{
					DrawingSetup drawingSetup = state.DrawingSetup.Clone();
					drawingSetup.RenderingMode = RenderingMode.Results;
					DrawingSetup oldDrawingSetup = state.DrawingSetup;
					changeLogger.Add(() => ObjectDiffTools.GetDifferences(oldDrawingSetup, drawingSetup));
					state.DrawingSetup = drawingSetup;
				}
			}
			else if(action is SetConcreteDrawingSettingsAction setConcreteDrawingSettingsAction)
			{
				ConcreteDrawingSettings oldConcreteDrawingSettings = state.ResultsDrawingSetup.ConcreteDrawingSettings;
				changeLogger.Add(() => ObjectDiffTools.GetDifferences(oldConcreteDrawingSettings, setConcreteDrawingSettingsAction.DrawingSettings));
				state = state.Clone();
				// The results setup is cloned before its concrete settings are replaced, so the
				// previous state's setup keeps its old settings.
				state.ResultsDrawingSetup = state.ResultsDrawingSetup.Clone();
				state.ResultsDrawingSetup.ConcreteDrawingSettings = setConcreteDrawingSettingsAction.DrawingSettings;
			}
			else if(action is SetCurrentStabilityShape setCurrentStabilityShape)
			{
				state = state.Clone();
				// Sets both the shape index and its load case on one clone, so the logged diff
				// covers both fields.
				ResultsDrawingSetup resultsDrawingSetup = state.ResultsDrawingSetup.Clone();
				resultsDrawingSetup.StabilityShape = setCurrentStabilityShape.ShapeIndex;
				resultsDrawingSetup.LoadCaseId = setCurrentStabilityShape.LoadCaseId;
				ResultsDrawingSetup oldResultsDrawingSetup = state.ResultsDrawingSetup;
				changeLogger.Add(() => ObjectDiffTools.GetDifferences(oldResultsDrawingSetup, resultsDrawingSetup));
				state.ResultsDrawingSetup = resultsDrawingSetup;
			}
			else if(action is SetSelectedViewAction setSelectedViewAction)
			{
				state = state.Clone();
				state.SelectedView = setSelectedViewAction.SelectedView;
			}
			else if(action is SelectMaterialItemAction selectMaterialItemAction)
			{
				state = state.Clone();
				state.SelectedMaterial = selectMaterialItemAction.Material;
			}
			else if(action is SetMaterialReadOnlyAction setMaterialReadOnlyAction)
			{
				state = state.Clone();
				state.IsMaterialReadOnly = setMaterialReadOnlyAction.IsReadOnly;
			}
			return state;
		}

		/// <summary>
		/// Mutates the given state and stores the given setups on it. Callers must pass clones they
		/// own.
		/// </summary>
		private static void SelectFirstItemOfSubStructure(AppStateNotPersistent state, ResultsDrawingSetup resultsDrawingSetup, DrawingSetup drawingSetup, SMemberState sMemberState, ChangeLogger changeLogger)
		{
			// Steel models select the first load case and always use the 2D solver. The drawing
			// setup is stored unchanged.
			if (state.MaterialType == MaterialType.Steel)
			{
				state.SelectedItem = new SelectedItem(GetFirstLoadCaseId(sMemberState.InputModel), SelectedItemType.LoadCase, -1);
				resultsDrawingSetup.LoadCaseId = state.SelectedItem.Id;
				resultsDrawingSetup.AnalysisType = new SetupAnalysisType
				{
					SolverType = AnalysisModel.SolverAnalysisType.Model2D,
					ModelType = sMemberState.InputModel.ModelType
				};
				state.ResultsDrawingSetup = resultsDrawingSetup;
				state.DrawingSetup = drawingSetup;
				return;
			}

			// Non-steel models select the first design member as a real member and point the
			// results at the first load case.
			state.SelectedItem = new SelectedItem(GetFirstMemberId(sMemberState.InputModel), SelectedItemType.RealMember, -1);
			resultsDrawingSetup.LoadCaseId = GetFirstLoadCaseId(sMemberState.InputModel);
			// For models that are not 3D the method returns before the setups are stored, so only
			// the selected item changes.
			if (sMemberState.InputModel.ModelType != StructureModelType.Model3D)
			{
				return;
			}

			// Without FEM results, or with neither nonlinear result set, the 3D linear solver is
			// chosen. Otherwise FrameNla is set first and then overridden by FrameNlaLongTerm when
			// that result exists; with both present the result is FrameNlaLongTerm.
			if (sMemberState.Results?.FemResults == null
				|| (sMemberState.Results?.CheckResults?.FrameNlaLongTermResults == null && sMemberState.Results?.CheckResults?.FrameNlaResults == null))
			{
				resultsDrawingSetup.AnalysisType = new SetupAnalysisType
				{
					SolverType = AnalysisModel.SolverAnalysisType.Model3D,
					ModelType = sMemberState.InputModel.ModelType
				};
			}
			else
			{
				if (sMemberState.Results?.CheckResults?.FrameNlaResults != null)
				{
					resultsDrawingSetup.AnalysisType = new SetupAnalysisType
					{
						SolverType = AnalysisModel.SolverAnalysisType.FrameNla,
						ModelType = sMemberState.InputModel.ModelType
					};
				}

				if (sMemberState.Results?.CheckResults?.FrameNlaLongTermResults != null)
				{
					resultsDrawingSetup.AnalysisType = new SetupAnalysisType
					{
						SolverType = AnalysisModel.SolverAnalysisType.FrameNlaLongTerm,
						ModelType = sMemberState.InputModel.ModelType
					};
				}
			}

			// For 3D non-steel models the view always switches to reinforcement rendering.
			drawingSetup.RenderingMode = RenderingMode.Reinforcement;
			changeLogger.Add(new ObjectDiff(0, drawingSetup.GetType(), ""));
			state.ResultsDrawingSetup = resultsDrawingSetup;
			state.DrawingSetup = drawingSetup;
		}

		/// <summary>
		/// Returns the id of the first load case, or -1 when any link in the chain is null or the
		/// list is empty. Any exception while reading the list also yields -1.
		/// </summary>
		private static int GetFirstLoadCaseId(InputModel inputModel)
		{
			try
			{
				IList<IStructureLoadCase> loadCases = inputModel?.SubStructure?.Loading?.LoadCases;
				return loadCases != null && loadCases.Count > 0 ? loadCases[0].Id : -1;
			}
			catch (Exception)
			{
				return -1;
			}
		}

		/// <summary>
		/// Same lookup as for load cases, applied to design members and without exception handling.
		/// The result is -1 for a null chain or an empty list.
		/// </summary>
		private static int GetFirstMemberId(InputModel inputModel)
		{
			IList<IDesignMemberInSubStructure> designMembers = inputModel?.SubStructure?.Geometry?.DesignMembers;
			if (designMembers == null || designMembers.Count <= 0)
			{
				return -1;
			}

			return designMembers[0].Id;
		}

		/// <summary>
		/// A model counts as concrete as soon as one element of one member has a concrete material.
		/// Otherwise, including when there are no design members, it counts as steel. E.g. ten
		/// steel members and one concrete member give Concrete.
		/// </summary>
		private static MaterialType GetMaterialType(ISubStructureGeometry geometry)
		{
			foreach (IDesignMemberInSubStructure designMember in geometry.DesignMembers)
			{
				if (designMember.DesignMember.Members.Any(HasConcreteMember1D))
				{
					return MaterialType.Concrete;
				}
			}

			return MaterialType.Steel;
		}

		/// <summary>
		/// Treats each model item as a 1D member and checks its elements.
		/// </summary>
		private static bool HasConcreteMember1D(IModelItem item)
		{
			return (item as IMember1D).Elements.Any(IsConcreteMaterial);
		}

		/// <summary>
		/// Only the first component of the cross-section at the element's start is inspected; later
		/// components and the end section are ignored.
		/// </summary>
		private static bool IsConcreteMaterial(IElement1D element)
		{
			return element.CrossSectionBegin.Components.Items[0].Material is IMatConcrete;
		}
	}
}
