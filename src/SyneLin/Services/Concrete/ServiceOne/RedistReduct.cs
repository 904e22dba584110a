/*
 * Computes force reductions for each design member of a compound 1D check member and stores them
 * as check results, one per design member and combination. For each reduction result class that
 * has combinations, and each design member with a non-empty combination list, it sets up the FEM
 * results provider for that member. It may narrow the combinations to final construction stages
 * and turns the supports into positions along the member. For each combination not yet stored, it
 * reads forces, applies the user-defined reductions and saves the results at the supports.
 * Cancellation is checked between steps, and the progress counter gains totals and is reset at
 * each level of nesting.
 */
using Sentry;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using GALVENO.Services.Concrete.ServiceOne.Results;
using SyneLin.StructModel.Libraries.ConstructionStage;
using PrideZa.Diagnostics;

using CI.Common.CheckMember;
using GALVENO.Concrete.SingleCheckProject.Builder;
using GALVENO.Results;
using GALVENO.Services.CheckResults;
using GALVENO.Services.Common;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.Services.Setup;
using CI.ServiceTypes.CalculationControl;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel.Loading;
using SyneLin.ConcreteBuilder;

namespace SyneLin.Services.Concrete.ServiceOne
{
    public abstract partial class RedistReduct : IRedistReduct
    {
        /// <summary>
        /// Works only when the member data has at least one kind of user-defined reduction;
        /// otherwise it returns without touching progress or storage.
        /// </summary>
        private void CalculateReductions(ICompoundCheckMember1D checkMember, IResultClassProviderDictionary resultClasses, IDictionary<TypeResultsClass, DesignMemberCombinations> combinations, DesignMemberSupportsDictionary supportsCollection, IServiceInputParam serviceInputParam, Action<double, String> progress, ProgressCounter progressCounter)
        {
            // The token comes from the class-level calculation status, so a cancel requested
            // anywhere in the calculation ends this method with an exception at the next check.
            CancellationToken ct = calculationStatus.CancellationToken;
            ct.ThrowIfCancellationRequested();

            IConcreteMemberData memberData = GetConcreteMemberData(checkMember);
            ICalculationSetup setup = GetSetup(serviceInputParam.GetCheckInputParam());

            if (HasUserDefinedReductions(memberData) || HasUserDefinedConcreteReductions(memberData))
            {
                // Progress totals grow at each nesting level, by result classes here, by design
                // members and by combinations further in, so the bar's range follows the real
                // amount of work.
                progressCounter.AddTotalCount(ReductionResultClassTypes.Count);

                foreach (TypeResultsClass reductionResultClass in ReductionResultClassTypes)
                {
                    DesignMemberCombinations memberCombinations;
                    if (combinations.TryGetValue(reductionResultClass, out memberCombinations))
                    {
                        // Each design member below increments the counter once, whether or not it
                        // has supports or stored results.
                        progressCounter.AddTotalCount(checkMember.Count());

                        foreach (var designMember in checkMember.Cast<IDesignMember>())
                        {
                            ct.ThrowIfCancellationRequested();

                            IList<CombiDescription> combiDescriptions;
                            if (memberCombinations.TryGetValue(designMember, out combiDescriptions))
                            {
                                // Skipping here also skips the per-member progress increment and
                                // callback at the end of this loop body.
                                if (combiDescriptions.Count == 0)
                                {
                                    // nothing to do
                                    continue;
                                }

                                // The provider is asked for the first global stiffness with an
                                // unknown result type. Its settings are filled with defaults only
                                // when absent, and a new settings object uses the section centre
                                // as margin.
                                IFemResultsProvider femResProvider = resultClasses.GetResultProvider(serviceInputParam.FirstGlobalStiffnessGuid(), serviceInputParam, TypeResults.Unknown);
                                if (femResProvider.ResultsSettings == null)
                                {
                                    IResultsSettings resultsSettings = new ResultsSettings();
                                    resultsSettings.SectionMargin = SectionMargin.Center;
                                    femResProvider.ResultsSettings = resultsSettings;
                                }

                                // Set default force Direction to general. We assume, if user want main directions, 
                                // it has to explicitly define them and add into single-check also solver results normalization.
                                femResProvider.ResultsSettings.InternalForces.Settings.ForceDirection = InternalForceDirection.VectorGeneralDirection;
                                // Both the output direction and the solver direction are set to
                                // general before the warm-up, so the warmed results match the
                                // forces read later.
                                femResProvider.ResultsSettings.InternalForces.Settings.SolverDimensional = InternalForcesSolverDimensional.VectorGeneralDirection;
                                femResProvider.WarmUpResults();

                                // The filter is switched on and given each 1D member of this
                                // design member, then applied, so later force queries cover only
                                // this member.
                                femResProvider.ResultsSettings.MemberFilter.IsActive = true;
                                foreach (IMember1D member1D in designMember.Cast<IMember1D>())
                                {
                                    femResProvider.ResultsSettings.MemberFilter.Add(member1D);
                                }
                                femResProvider.ApplyResultsSettings(femResProvider.ResultsSettings);

                                // Works on a copy so that stage filtering can replace the list
                                // without changing the caller's dictionary.
                                var combinationsCopy = combiDescriptions.ToList();

                                bool forReduction = false;
                                // Stage filtering happens only when the service conditions carry
                                // this flag set to true. If there is no stage with StructureEnables, or no
                                // stage counts as final, every combination is kept.
                                if (serviceInputParam.ServiceConditions.TryGetProperty(out forReduction) && forReduction)
                                {
                                    var service = new StageLookup();
                                    var stages = serviceInputParam.GlobalBuilderStructure().Stages.ToList();
                                    // The last stage whose structure is enabled becomes the
                                    // reference. It is stored on the lookup before its final-stage
                                    // predicate is used.
                                    service.lastConstructionStage = stages.LastOrDefault(c => c.StructureEnables);
                                    if (service.lastConstructionStage != null)
                                    {
                                        // Finds the stages that the lookup's predicate counts as
                                        // final. The result depends on the last construction stage
                                        // set just above.
                                        var finalStages = stages.Where(service.finalStructureStage);
                                        if (finalStages != null && finalStages.Any())
                                        {
                                            var reductionSettings = new FinalStageSelection();
                                            reductionSettings.finalStructureStagesIds = finalStages.Select(c => c.Id).ToList();
                                            // Filters the original combinations with the
                                            // selection's predicate. Because that predicate reads
                                            // the stage ids, they must be assigned first.
                                            combinationsCopy = combiDescriptions.Where(reductionSettings.LC0).ToList();
                                        }
                                    }
                                }

                                DesignMemberSupports supports;
                                // A design member with no entry in the supports collection gets no
                                // reductions and no stored results for this class, but still
                                // counts in the progress.
                                if (supportsCollection.TryGetValue(designMember, out supports))
                                {
                                    ct.ThrowIfCancellationRequested();
                                    var member = new DesignMemberWrapper(designMember);
                                    var actualSupports = new List<Tuple<double, Support>>();

                                    foreach (Support support in supports.ActualSupports)
                                    {
                                        // A structure member takes precedence over a compound
                                        // member. The area is taken from the same source, so
                                        // member and area always stay paired.
                                        var supportResult = support.StructureMember ?? support.CompoundMember;
                                        var supportArea = support.StructureMember == null ? support.CompoundArea : support.StructureArea;
                                        // Each support is stored with its distance on the design
                                        // member scaled by the member length. Supports are kept in
                                        // the order the collection gives them.
                                        actualSupports.Add(new Tuple<double, Support>(member.GetDistanceOnDesignMember(supportResult, supportArea) * member.Length, support));
                                    }

                                    // Minimum supports are positioned the same way as actual ones.
                                    // They feed both the force query and the reduction, while
                                    // maximum supports are used only when saving.
                                    var minimumSupports = new List<Tuple<double, Support>>();

                                    foreach (Support support in supports.MinimumSupports)
                                    {
                                        var supportResult = support.StructureMember ?? support.CompoundMember;
                                        var supportArea = support.StructureMember == null ? support.CompoundArea : support.StructureArea;
                                        minimumSupports.Add(new Tuple<double, Support>(member.GetDistanceOnDesignMember(supportResult, supportArea) * member.Length, support));
                                    }

                                    var maximumSupports = new List<Tuple<double, Support>>();

                                    foreach (Support support in supports.MaximumSupports)
                                    {
                                        var supportResult = support.StructureMember ?? support.CompoundMember;
                                        var supportArea = support.StructureMember == null ? support.CompoundArea : support.StructureArea;
                                        maximumSupports.Add(new Tuple<double, Support>(member.GetDistanceOnDesignMember(supportResult, supportArea) * member.Length, support));
                                    }

                                    // The variable is overwritten for each processed combination,
                                    // so only the value returned for the last saved combination
                                    // decides whether the provider is closed.
                                    bool closeStorageProvider = false;
                                    // One storage object is shared by the existence check and by
                                    // both saves for every combination of this design member.
                                    var storage = GeometryCheckResultStorageProvider.GetCheckResultStorage(serviceInputParam);
                                    try
                                    {
                                        progressCounter.AddTotalCount(combinationsCopy.Count);

                                        foreach (CombiDescription combiDescription in combinationsCopy)
                                        {
                                            ct.ThrowIfCancellationRequested();

                                            // Combinations that already have a stored reduction
                                            // result are skipped without recomputing and without a
                                            // progress step, so a repeated run only fills the
                                            // gaps.
                                            if (!ResultExists(ReductionResultsGuid, designMember, combiDescription, storage))
                                            {
                                                // Offsets are computed per combination because they
                                                // depend on the combination as well as on the fixed
                                                // support positions.
                                                var actualSupportsOffsets = GetSupportOffsets(actualSupports, combiDescription, serviceInputParam);
                                                var minimumSupportsOffsets = GetSupportOffsets(minimumSupports, combiDescription, serviceInputParam);
                                                var maximumSupportsOffsets = GetSupportOffsets(maximumSupports, combiDescription, serviceInputParam);

                                                ForcesMap forces = new ForcesMap();
                                                // The forces are read from the filtered provider at
                                                // the actual and minimum support offsets and filled
                                                // into the map passed by reference.
                                                GetForces(femResProvider, member, memberData, setup, actualSupportsOffsets, minimumSupportsOffsets, combiDescription, ref forces);

                                                var minimumForces = new ReductionItems();
                                                // Both reduction kinds write into the same set of
                                                // reduction items. When both are defined, the
                                                // concrete reduction runs second and receives the
                                                // items the first produced.
                                                if (HasUserDefinedReductions(memberData))
                                                {
                                                    GetUserDefinedReductionAndPerformReduction(serviceInputParam, member, actualSupportsOffsets, minimumSupportsOffsets, combiDescription, forces, ref minimumForces);
                                                }

                                                if (HasUserDefinedConcreteReductions(memberData))
                                                {
                                                    GetUserDefinedConcreteReductionAndPerformReduction(serviceInputParam, member, memberData, setup, actualSupportsOffsets, minimumSupportsOffsets, combiDescription, forces, ref minimumForces);
                                                }
                                                // Stores the forces and the reduced items at the
                                                // support positions under the reduction results id.
                                                // Its return value decides whether the storage is
                                                // closed at the end.
                                                closeStorageProvider = SaveResultsToSupports(member, combiDescription, ReductionResultsGuid, forces, minimumForces, storage);
                                                // The maximum-support overload stores only the
                                                // unreduced forces at those positions, under this
                                                // check item's own id.
                                                SaveResultsToSupports(member, combiDescription, maximumSupportsOffsets, forces, storage);

                                                ct.ThrowIfCancellationRequested();
                                                progressCounter.Increment();

                                                if (progress != null)
                                                {
                                                    progress.Invoke(progressCounter.ProgressValue, null);
                                                }
                                            }
                                        }
                                         // Resets the counter after each design member's
                                         // combination loop, before the member-level increment
                                         // below.
                                         progressCounter.Reset();
                                    }
                                    finally
                                    {
                                        // Runs even on cancellation or error, but closes the
                                        // storage only when the last saving call asked for it.
                                        if (closeStorageProvider)
                                            storage.CloseProvider();
                                    }
                                }
                            }
                            // The member-level step happens for every design member in the class,
                            // including those without supports or with every combination already
                            // stored.
                            progressCounter.Increment();

                            if (progress != null)
                            {
                                progress.Invoke(progressCounter.ProgressValue, null);
                            }
                        }
                        progressCounter.Reset();
                    }
                    progressCounter.Increment();

                    if (progress != null)
                    {
                        progress.Invoke(progressCounter.ProgressValue, null);
                    }
                }
                progressCounter.Reset();
            }
        }

        /// <summary>
        /// Saves the forces at the given support positions into the check result for this design
        /// member and combination. It finds or creates the container and its result item, then
        /// writes one support entry per tuple.
        /// </summary>
        private void SaveResultsToSupports(DesignMemberWrapper designMemberWrapper, CombiDescription combiDescription,
            List<Tuple<double, Support>> supports, ForcesMap forces, ICheckResultStorage storage)
        {
            // The id of this check item, read through its explicit interface, keys both the lookup
            // and any newly created container.
            Guid checkItemGuid = ((ISelfGuid)this).Guid;

            // When no container exists for these structure keys and this combination, a new one is
            // created and added to the storage, so later calls for the same key find it.
            ICheckResult1D calcContainer = storage.FindCheckResult(checkItemGuid, GetDesignMemberStructureKeys(designMemberWrapper), combiDescription) as ICheckResult1D;
            if (calcContainer == null)
            {
                calcContainer = (ICheckResult1D)CheckItemContainerFactory.CreateCheckResult(GetDesignMemberStructureKeys(designMemberWrapper), combiDescription, checkItemGuid);
                storage.AddCheckResult(calcContainer);
            }

            // Only the first result in the container is examined. If it is not of the reduction
            // type, a new reduction result is appended.
            ResultRedistReductDesignMember member = calcContainer.Results.FirstOrDefault() as ResultRedistReductDesignMember;

            if (member == null)
            {
                member = new ResultRedistReductDesignMember(checkItemGuid);
                calcContainer.Results.Add(member);
            }

            // Each tuple supplies the support's position along the member and the support itself.
            // An empty list leaves the result item in place without support entries.
            foreach (Tuple<double, Support> supportTuple in supports)
            {
                SetSupportForcesDictionary(combiDescription, forces, storage, checkItemGuid, member, supportTuple.Item1, supportTuple.Item2);
            }
        }
    }
}
