/*
 * Writes load cases supplied by update actions into the context's load-case container, either one
 * at a time or as a group. Each one is shallow-copied, stored through
 * ContainersHelper.UpdateItemSmart and logged as modified. Other action types change nothing.
 */
using CI.DataModel;
using GALVENO.StructModel.Loading;
using PrideZa.SMemberModel;
using PrideZa.SMemberStore;
using PrideZa.SMemberStore.Actions;
using PrideZa.SMemberStore.States;
using PrideZa.SMemberStore.Tools;
using Redux;

using X = PrideZa.SMemberStore.Actions.UpdateStructureResultsAction;

namespace MemberStoreReducers
{
	/// <summary>
	/// Defines the <see cref="LoadCaseReducer" />
	/// </summary>
	internal sealed class LoadCaseReducer : IActionApplier
	{
		private static LoadCaseReducer instance;

		private LoadCaseReducer()
		{
		}

		/// <summary>
		/// Gets the Instance
		/// </summary>
		internal static LoadCaseReducer Instance => instance ?? (instance = new LoadCaseReducer());

		/// <summary>
		/// The Apply
		/// </summary>
		/// <param name="action">The <see cref="IAction"/></param>
		/// <param name="context">The <see cref="object"/></param>
		/// <param name="changelog">The <see cref="ChangeLogger"/></param>
		public void Apply(IAction action, object context, ChangeLogger changelog)
		{
			var loadCases = (context as ContainerStorageImmutable).GetContainer<IStructureLoadCase>();
			if (action is UpdateLoadCaseAction ac)
			{
				var loaStructure = ModelItemHelper.CreateShallowCopy(ac.LoadCase);
				// The single update is keyed by the action's CaseId rather than by the load case's
				// own Id.
				var nChanged = ContainersHelper.UpdateItemSmart(loadCases, loaStructure, ac.CaseId);

				changelog.Add(() => ObjectDiff.AddModified(loaStructure.Id, loaStructure.Name, X.DefaultRoundNumber));
			}
			else if (action is UpdateLoadCaseGroupAction acGroup)
			{
				// Each load case in the group is stored under its own Id and gets its own
				// changelog entry.
				foreach (IStructureLoadCase lc in acGroup.LoadCases)
				{
					var loaStructure = ModelItemHelper.CreateShallowCopy(lc);
					var nChanged = ContainersHelper.UpdateItemSmart(loadCases, loaStructure, lc.Id);

					// The copy is declared inside the loop, so each deferred entry captures the
					// load case from its own iteration.
					changelog.Add(() => ObjectDiff.AddModified(loaStructure.Id, loaStructure.Name, X.DefaultRoundNumber));
				}
			}
		}
	}
}
