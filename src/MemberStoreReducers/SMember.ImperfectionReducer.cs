/*
 * Applies imperfection actions to the load cases held in the context's load-case container and
 * writes each changed load case back through ContainersHelper.UpdateItemSmart. A
 * SetLbaResultsAction pads the imperfection values of the affected load cases up to the number of
 * eigenvalue results and returns without logging. Other actions are treated as ImperfectionAction.
 * For these, the imperfection list of one load case is copied, then added to, cloned into, deleted
 * from or replaced in. The edited list is stored back on a copy of that load case, and the load
 * case is logged as modified.
 */
using CI;
using CI.DataModel;
using GALVENO.StructModel.Loading;
using PrideZa.SMemberModel;
using PrideZa.SMemberStore;
using PrideZa.SMemberStore.Actions;
using PrideZa.SMemberStore.States;
using PrideZa.SMemberStore.Tools;
using PrideZa.Structure.Results;
using Redux;
using System;
using System.Collections.Generic;
using System.Linq;

using X = PrideZa.SMemberStore.Actions.UpdateStructureResultsAction;

namespace MemberStoreReducers
{
	/// <summary>
	/// Defines the <see cref="ImperfectionReducer" />
	/// </summary>
	internal sealed class ImperfectionReducer : IActionApplier
	{
		/// <summary>
		/// Created on first access to Instance and then reused.
		/// </summary>
		private static ImperfectionReducer instance;

		private ImperfectionReducer()
		{
		}

		/// <summary>
		/// Gets the Instance
		/// </summary>
		internal static ImperfectionReducer Instance => instance ?? (instance = new ImperfectionReducer());

		/// <summary>
		/// The Apply
		/// </summary>
		/// <param name="action">The <see cref="IAction"/></param>
		/// <param name="context">The <see cref="object"/></param>
		/// <param name="changelog">The <see cref="ChangeLogger"/></param>
		public void Apply(IAction action, object context, ChangeLogger changelog)
		{
			var loadCases = (context as ContainerStorageImmutable).GetContainer<IStructureLoadCase>();
			if (action is SetLbaResultsAction x)
			{
				StabilityAnalysisResults lbaResults = x.LbaResults;
				if (lbaResults is null || lbaResults.EigenValueResults is null)
				{
					return;
				}

				// Each key is a load case id, and the value count is the number of eigenvalues
				// that load case needs.
				foreach (var eigenValueResults in lbaResults.EigenValueResults)
				{
					_ = loadCases.TryGetValue(eigenValueResults.Key, out IStructureLoadCase loaStructure);
					// A load case is rebuilt only when it has no imperfections or when its first
					// imperfection has fewer values than there are eigenvalues. For example, with
					// 3 eigenvalues and a first imperfection holding 1 value, the load case is
					// rebuilt.
					if (loaStructure.Imperfections.Count == 0 || loaStructure.Imperfections[0].ImperfectionValues.Count < eigenValueResults.Value.Count)
					{
						loaStructure = ModelItemHelper.CreateShallowCopy(loaStructure);
						// A load case with no imperfections gets one default imperfection with Id
						// 1 and an empty value list, which the loop below then fills.
						if (loaStructure.Imperfections.Count == 0)
						{
							IImperfection imperfection = x.Settings.CreateDefaultImperfection();
							imperfection.Id = 1;
							imperfection.SetImperfectionValues(new List<IImperfectionValue>());
							loaStructure.Imperfections.Add(imperfection);
						}

						List<IImperfection> cImperfections = loaStructure.Imperfections.ToList(); ;
						foreach (var imperfection in cImperfections)
						{
							// imperfection can have different number of EigenValues
							var number = imperfection.ImperfectionValues.Count;
							// Each imperfection is padded separately with default values up to the
							// eigenvalue count. In the example, 2 values are added, so the count
							// reaches 3.
							while (number < eigenValueResults.Value.Count)
							{
								imperfection.ImperfectionValues.Add(x.Settings.CreateDefaultImperfectionValue());
								number++;
							}
						}

						loaStructure.SetImperfections(cImperfections);
						_ = ContainersHelper.UpdateItemSmart(loadCases, loaStructure, loaStructure.Id);
					}
				}

				return;
			}

			// Every action other than SetLbaResultsAction is cast to ImperfectionAction to find
			// which load case to edit.
			_ = loadCases.TryGetValue((action as ImperfectionAction).LoadCaseId, out IStructureLoadCase lc);
			lc = ModelItemHelper.CreateShallowCopy(lc);
			var oldImperfections = lc.Imperfections.ToList();

			switch (action)
			{
				case AddImperfectionAction ac:
					{
						var imp = ac.Settings.CreateDefaultImperfection();
						// The new Id is one more than the highest existing Id, or 1 for an empty
						// list. For example, Ids 1, 2 and 5 give 6.
						imp.Id = oldImperfections.Any() ? oldImperfections.Max(i => i.Id) + 1 : 1;
						imp.SetImperfectionValues(Enumerable.Repeat(ac.Settings.CreateDefaultImperfectionValue(), ac.NumberOfEigenVal).ToList());
						oldImperfections.Add(imp);
						break;
					}

				case CopyImperfectionAction ac:
					{
						// The clone gets a fresh Id of the highest existing Id plus one, so it
						// does not clash with its source.
						var sourceImp = oldImperfections.Find(i => i.Id == ac.SourceImperfection).Clone() as IImperfection;
						sourceImp.Id = oldImperfections.Max(i => i.Id) + 1;
						oldImperfections.Add(sourceImp);
						break;
					}

				case DeleteImperfectionAction ac:
					{
						// Removal matches the imperfection's Id against the action's Ordinal, not
						// its position in the list.
						var index = oldImperfections.FirstIndexOf(i => i.Id == ac.Ordinal);
						oldImperfections.RemoveAt(index);
						break;
					}

				case UpdateImperfectionAction ac:
					{
						if (ac.Two != null)
						{
							// The search runs from the end, so only the last imperfection with a
							// matching Id is replaced.
							for (int i = oldImperfections.Count - 1; i >= 0; i--)
							{
								if (oldImperfections[i].Id == ac.Two.Id)
								{
									oldImperfections[i] = ac.Two;
									break;
								}
							}
						}

						break;
					}
			}

			lc.SetImperfections(oldImperfections);

			var n1 = ContainersHelper.UpdateItemSmart(loadCases, lc, lc.Id);
			// The modification entry is added as a deferred call that captures the edited load
			// case.
			changelog.Add(() => ObjectDiff.AddModified(lc.Id, lc.Name, X.DefaultRoundNumber));
		}
	}
}
