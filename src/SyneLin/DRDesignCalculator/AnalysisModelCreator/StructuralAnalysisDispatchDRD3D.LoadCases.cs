/*
 * Builds solver load cases for one calculation case and turns the model's supports into
 * per-load-case node constraints. DispatchLoadCases picks sub cases from the case type and its
 * loads. Each new load case goes either into a caller-supplied calcCase mapping or straight into
 * the shared analysisModel. The ids it returns are what ProcessSupportNodes and
 * ProcessSupportNodeList loop over when they call CreateNodeConstraints. AddSubCaseLoads is static
 * and works only on the target model it is given: it empties its load cases and groups, then
 * configures one load case per requested sub case from the setup values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SyneLin.DRDesign;

#pragma warning disable RCS1036

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
    /// <summary>
    /// Responsible for analysis model generation based on DR design model
    /// </summary>
    public partial class StructuralAnalysisDispatchDRD3D
    {
        /// <summary>
        /// Creates the solver load cases for the sub cases of a calculation case.
        /// If calcCaseMapping is null, the load cases are added to the analysis model.
        /// </summary>
        /// <param name="calcCase">The calculation case to dispatch</param>
        /// <param name="setCaseType">If true, the case type of the created load cases is set.</param>
        /// <param name="loadCaseIds">List of load case ids</param>
        /// <param name="subCaseLoadCases">Mapping between subCaseType and solverLoadCase</param>
        /// <param name="calcCaseMapping">Output dictionary with mapping between calcCase and subCases</param>
        void DispatchLoadCases(IDRCalcCase3D calcCase, bool setCaseType, out IList<int> loadCaseIds,
            out IDictionary<SubCaseType, AnalysisModel.SolverLoadCase> subCaseLoadCases,
            IDictionary<IDRCalcCase3D, IList<Tuple<AnalysisModel.SolverLoadCase, SubCaseType>>>
                calcCaseMapping)
        {
            // Checks the calculation case against the shared nonConformities collection before any
            // load case is built.
            var bm = (calcCase as ModelBase).CheckNonConformities(nonConformities);

            // Both outputs start empty on each call, so nothing carries over from an earlier
            // dispatch.
            loadCaseIds = new List<int>();
            subCaseLoadCases = new Dictionary<SubCaseType, AnalysisModel.SolverLoadCase>();
            var n = HasDynamicLoadCase(calcCase);

            // A linear case can yield up to three load cases, one per sub case type that its loads
            // call for; every other type yields exactly one.
            if (calcCase.Type == CalcCaseType.Linear)
            {
                if (n)
                {
                    // The id comes from MapSubCaseToIndex, so load cases for the same sub case
                    // type share an id across calculation cases.
                    var p = new AnalysisModel.SolverLoadCase
                    { Id = MapSubCaseToIndex(SubCaseType.EigenMode) };

                    if (setCaseType)
                    {
                        // Only set when setCaseType is true; otherwise CaseType keeps whatever
                        // default SolverLoadCase gives it.
                        p.CaseType = AnalysisModel.CaseType.DeadLoad;
                    }

                    // With a mapping, the load case is only recorded against this calculation case
                    // and analysisModel is left untouched; without one, it is added to the model
                    // directly.
                    if (calcCaseMapping != null)
                    {
                        IList<Tuple<AnalysisModel.SolverLoadCase, SubCaseType>>
                            x;
                        // The per-case list is created on first use and then reused, so a second
                        // dispatch of the same calculation case appends to the existing list.
                        if (!calcCaseMapping.TryGetValue(calcCase, out x))
                        {
                            x =
                                new List<Tuple<AnalysisModel.SolverLoadCase, SubCaseType>>();
                            calcCaseMapping.Add(calcCase, x);
                        }
                        x.Add(new Tuple<AnalysisModel.SolverLoadCase, SubCaseType>(p, SubCaseType.EigenMode));
                    }
                    else
                    {
                        analysisModel.LoadCases.Add(p);
                    }

                    // Records which solver load case serves the EigenMode sub case, for callers
                    // that look it up by type.
                    subCaseLoadCases[SubCaseType.EigenMode] = p;
                }

                // Impulse loads call for a SequenceELF load case.
                if (calcCase.ImpulseLoads.Any())
                {
                    var y = new AnalysisModel.SolverLoadCase
                    { Id = MapSubCaseToIndex(SubCaseType.SequenceELF) };

                    if (setCaseType)
                    {
                        y.CaseType = AnalysisModel.CaseType.DeadLoad;
                    }

                    if (calcCaseMapping != null)
                    {
                        IList<Tuple<AnalysisModel.SolverLoadCase, SubCaseType>>
                            z;
                        if (!calcCaseMapping.TryGetValue(calcCase, out z))
                        {
                            z =
                                new List<Tuple<AnalysisModel.SolverLoadCase, SubCaseType>>();
                            calcCaseMapping.Add(calcCase, z);
                        }
                        z.Add(new Tuple<AnalysisModel.SolverLoadCase, SubCaseType>(y, SubCaseType.SequenceELF));
                    }
                    else
                    {
                        analysisModel.LoadCases.Add(y);
                    }

                    subCaseLoadCases[SubCaseType.SequenceELF] = y;
                }

                if (calcCase.LumpedImpulseLoads.Any())
                {
                    // Lumped impulse loads call for a SequenceLump load case.
                    var @as = new AnalysisModel.SolverLoadCase
                    { Id = MapSubCaseToIndex(SubCaseType.SequenceLump) };

                    if (setCaseType)
                    {
                        // This is the only sub case here given Environmental rather than DeadLoad.
                        @as.CaseType = AnalysisModel.CaseType.Environmental;
                    }

                    if (calcCaseMapping != null)
                    {
                        IList<Tuple<AnalysisModel.SolverLoadCase, SubCaseType>>
                            bb;
                        if (!calcCaseMapping.TryGetValue(calcCase, out bb))
                        {
                            bb =
                                new List<Tuple<AnalysisModel.SolverLoadCase, SubCaseType>>();
                            calcCaseMapping.Add(calcCase, bb);
                        }
                        bb.Add(new Tuple<AnalysisModel.SolverLoadCase, SubCaseType>(@as, SubCaseType.SequenceLump));
                    }
                    else
                    {
                        analysisModel.LoadCases.Add(@as);
                    }

                    subCaseLoadCases[SubCaseType.SequenceLump] = @as;
                }

                // If no dynamic, impulse or lumped impulse loads were found, a SequenceELF case is
                // still made, so a linear case always ends with at least one load case. For
                // example, a case with only lumped impulse loads gets one SequenceLump entry and
                // skips this block.
                if (subCaseLoadCases.Count == 0)
                {
                    var bc = new AnalysisModel.SolverLoadCase
                    { Id = MapSubCaseToIndex(SubCaseType.SequenceELF) };
                    if (setCaseType)
                    {
                        bc.CaseType = AnalysisModel.CaseType.DeadLoad;
                    }

                    if (calcCaseMapping != null)
                    {
                        IList<Tuple<AnalysisModel.SolverLoadCase, SubCaseType>>
                            bd;
                        if (!calcCaseMapping.TryGetValue(calcCase, out bd))
                        {
                            bd =
                                new List<Tuple<AnalysisModel.SolverLoadCase, SubCaseType>>();
                            calcCaseMapping.Add(calcCase, bd);
                        }
                        bd.Add(new Tuple<AnalysisModel.SolverLoadCase, SubCaseType>(bc, SubCaseType.SequenceELF));
                    }
                    else
                    {
                        analysisModel.LoadCases.Add(bc);
                    }

                    subCaseLoadCases[SubCaseType.SequenceELF] =
                        bc;
                }
            }
            else
            {
                // setCaseType is not consulted in this branch, so CaseType stays at its default
                // here.
                var be = new AnalysisModel.SolverLoadCase();

                var bf = SubCaseType.SequenceELF;

                // Fixed ids 1, 2 and 3 pair each non-linear type with one sub case type; any other
                // type leaves Id unassigned and keeps SequenceELF.
                switch (calcCase.Type)
                {
                    case CalcCaseType.SecondOrder:
                        be.Id = 1;
                        bf = SubCaseType.EigenMode;
                        break;

                    case CalcCaseType.NonLinear:
                        be.Id = 2;
                        bf = SubCaseType.SequenceELF;
                        break;

                    case CalcCaseType.InitialStress:
                        be.Id = 3;
                        bf = SubCaseType.SequenceLump;
                        break;
                }

                if (calcCaseMapping != null)
                {
                    IList<Tuple<AnalysisModel.SolverLoadCase, SubCaseType>>
                        bh;
                    if (!calcCaseMapping.TryGetValue(calcCase, out bh))
                    {
                        bh =
                            new List<Tuple<AnalysisModel.SolverLoadCase, SubCaseType>>();
                        calcCaseMapping.Add(calcCase, bh);
                    }

                    bh.Add(new Tuple<AnalysisModel.SolverLoadCase, SubCaseType>(be, bf));
                }
                else
                {
                    analysisModel.LoadCases.Add(be);
                }

                // Exactly one entry is stored, under the sub case type chosen by the switch.
                subCaseLoadCases[bf] = be;
            }

            // Collect load case IDs.
            if (calcCaseMapping != null)
            {
                // This lookup cannot miss, since both branches add at least one tuple for calcCase
                // when a mapping is given. It also returns ids recorded by earlier calls for the
                // same case.
                foreach (var bi in calcCaseMapping[calcCase])
                {
                    loadCaseIds.Add(bi.Item1.Id);
                }
            }
            else
            {
                // Without a mapping, the ids of every load case in analysisModel are returned,
                // including ones added before this call.
                foreach (var bk in analysisModel.LoadCases)
                {
                    loadCaseIds.Add(bk.Id);
                }
            }
        }

        /// <summary>
        /// Converts input supports to analysis supports.
        /// </summary>
        /// <param name="loadCaseIds"> Analysis model load case ids.</param>
        /// <param name="supportNodes"> Input supports and analysis model nodes mapping.</param>
        void ProcessSupportNodes
            (IList<int> loadCaseIds,
            IDictionary<Support, IList<AnalysisModel.Node>> supportNodes)
        {
            // Supports are handled one at a time, and each is constrained once per load case id.
            foreach (var p in model.Structure.Supports)
            {
                ProcessSupportNodeList
                    (p, loadCaseIds, supportNodes);
            }
        }

        /// <summary>
        /// Converts a support to analysis supports.
        /// <remarks>
        /// There is only one analysis support for each load case.
        /// </remarks>
        /// </summary>
        /// <param name="support"> A support.</param>
        /// <param name="loadCaseIds"> Analysis load case ids.</param>
        /// <param name="supportNodes"> Input supports and analysis model nodes mapping</param>
        void ProcessSupportNodeList
            (Support support,
                IList<int> loadCaseIds,
                 IDictionary<Support, IList<AnalysisModel.Node>> supportNodes)
        {
            foreach (var p in loadCaseIds)
            {
                // Only point and line supports produce constraints. Any other support type is
                // skipped for every id, though the loop still walks the whole list.
                if (!(support is PointSupport3D) && !(support is LineSupport3D)) continue;

                // The mapping is narrowed to this support's single entry, or to an empty
                // dictionary if the support has no nodes. That way CreateNodeConstraints sees only
                // this support for load case p.
                CreateNodeConstraints(p, supportNodes.Where(kv => kv.Key == support).ToDictionary(kv => kv.Key, kv => kv.Value), 0);
            }
        }

        /// <summary>
        /// Prepares an analysis model.
        /// </summary>
        internal static void AddSubCaseLoads(IList<SubCaseType> subCaseTypes, bool applyCaseType, AnalysisModel.IAnalysisModel targetModel, DRDAnalysisModelSetup setup)
        {
            // Clearing first means the model ends up with only the sub cases listed. An empty list
            // leaves it with no load cases or groups.
            targetModel.LoadCases.Clear();
            targetModel.LoadGroups.Clear();

            // Types outside the three handled here are ignored. A type listed twice leads to two
            // ConfigureLoadCase calls with the same id.
            foreach (var n in subCaseTypes)
            {
                switch (n)
                {
                    case SubCaseType.EigenMode:
                        // Each sub case takes its id and both factors from the matching setup
                        // properties. The third argument is false for all three.
                        ConfigureLoadCase(SubCaseType.EigenMode
                            , setup.EigenModeCaseId
                            , false
                            , setup.EigenModeFirstFactor
                            , setup.EigenModeSecondFactor
                            , applyCaseType
                            , targetModel
                            , setup);
                        break;

                    case SubCaseType.SequenceELF:
                        ConfigureLoadCase(SubCaseType.SequenceELF
                            , setup.SequenceELFCaseId
                            , false
                            , setup.SequenceELFFirstFactor
                            , setup.SequenceELFSecondFactor
                            , applyCaseType
                            , targetModel
                            , setup);
                        break;

                    case SubCaseType.SequenceLump:
                        ConfigureLoadCase(SubCaseType.SequenceLump
                            , setup.SequenceLumpCaseId
                            , false
                            , setup.SequenceLumpFirstFactor
                            , setup.SequenceLumpSecondFactor
                            , applyCaseType
                            , targetModel
                            , setup);
                        break;
                }
            }
        }
    }
}
