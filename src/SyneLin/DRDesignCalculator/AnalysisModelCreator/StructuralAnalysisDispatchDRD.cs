/*
 * Builds a linear solver model for a set of 2D calculation cases and returns it, or null if a step
 * fails or is cancelled. The steps run in a fixed order: create the model, mesh, collect SLS
 * materials and slenderness reductions, process prestress and tendons, then add element
 * attributes, constraints, case loads, tendon loads and supports. Material swaps are applied at
 * the end, and the model is finalized last. The steps share instance state such as analysisModel,
 * drModel, materialReplacements and computeStiffness rather than passing results along.
 * CheckCancellation between steps lets a cancel request stop the build part way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AnalysisModel;
using SyneLin.DRDesign;
using PrideZa.Diagnostics;
using Singletons;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
    public partial class StructuralAnalysisDispatchDRD
    {
        /// <summary>
        /// Create skeleton AnalysisModel
        /// </summary>
        /// <param name="cases">All load cases</param>
        /// <returns>Generate IAnalysisModel</returns>
        internal IAnalysisModel CreateAnalysisModel(IList<IDRCalcCase2D> cases, IDictionary<int, IDictionary<SLSModelType, MaterialNonlinearityConcreteMatS8>> slip5PercentMatNonlin)
        {
            try
            {
                // Stored in a field so that the later GenerateElementAttributes call at the end of
                // this sequence receives true.
                computeStiffness = true;
                // Create the solver AnalysisModel
                CreateModel();

                // Set mesh analysis to the solver model
                analysisModel.SolverAnalysisType = SolverAnalysisType.Linear;
                analysisModel.SolverExportResultType = SolverExportResultType.Full;
                analysisModel.SetInstrumentedModel(false);

                CheckCancellation();
                Create2DMesh();
                drModel.Ground.TendonSurfaceCompatibility = nonConformities;

                ProgressReporter.ReportProgress(wsCallback, progressInfo, ContErrMsg.GeneratedMesh2D, 0d);

                // Several steps read cases[0], so the list must not be empty. An empty list throws
                // inside the try, and the method then returns null.
                CollectSlsMaterials(cases[0], SLSModelType.LongShort, slip5PercentMatNonlin);

                IDictionary<MemberPart2D, double> dictMinimalReductionLimos;
                IDictionary<MemberPart2D, int> memberReductionIds;
                // Passes the reciprocal of the slender reduction factor, so a setup value of 2.0
                // is passed as 0.5. The out dictionaries are not used afterwards here.
                BeamReductionFactorSlender(
                    1.0 / modelSetup.RedFactorSlender, out dictMinimalReductionLimos, out memberReductionIds,
                    workerCount, false, false
                );

                ApplyPrestressCases(cases);
                PrepareTendons(false);
                CheckCancellation();

                ProgressReporter.ReportProgress(wsCallback, progressInfo, ContErrMsg.CalculatedProcessTensionLoads, 0d);

                DispatchStructuralAnalysis();
                CheckCancellation();

                ProgressReporter.ReportProgress(wsCallback, progressInfo, ContErrMsg.SetModelNonconfarmityForTendons, 0d);

                GenerateElementAttributes(cases[0], computeStiffness, false, null);

                ProgressReporter.ReportProgress(wsCallback, progressInfo, ContErrMsg.GenereatedMaterialDepElements, 0d);

                BuildStructuralModel(false, null);
                CheckCancellation();
                BuildConstraints(true);
                AddCaseLoads(cases, true, subCaseLoads);
                CheckCancellation();
                AssignTendonLoads(cases, true, false, loadCaseResults, false);
                CheckCancellation();
                ApplySupportsToModel(null, false, false);
                CheckCancellation();

                var component = cases[0];
                // For each replacement pair, removes the first matching SLS concrete diagram from
                // the first case's materials and gives every matching wall the replacement
                // material.
                foreach (var map in materialReplacements)
                {
                    var filter = new MaterialPairFilter();
                    filter.materialPair = map.Key;
                    var concreteSLS = component.Materials.OfType<MaterialDiagramConcreteSLS>().FirstOrDefault(filter.MatchesSlsDiagram);
                    if (concreteSLS != null)
                    {
                        component.Materials.Remove(concreteSLS);
                    }

                    foreach (var wall in drModel.Ground.Members.OfType<Wall2D>().Where(filter.MatchesWall))
                    {
                        wall.Material = map.Value;
                    }
                }

                // Cleared so that a later build does not apply the same replacements again.
                materialReplacements.Clear();
                CheckCancellation();

                analysisModel.FinalizeModel();
            }
            catch (OperationCanceledException ex)
            {
                // Only logging
                logger.Warning("Analysis canceled by user at CreateAnalysisModel", ex);
                // The partly built model is disposed and the field is nulled, so the method
                // returns null after a cancel.
                if (analysisModel != null)
                {
                    analysisModel.Dispose();
                    analysisModel = null;
                }
            }
            catch (Exception ex)
            {
                logger.Error("Analysis failed at CreateAnalysisModel", ex);
                if (analysisModel != null)
                {
                    analysisModel.Dispose();
                    analysisModel = null;
                }
                // Rethrows as a cancellation only when the token was cancelled. Any other failure
                // is only logged, and the method returns null.
                cancelSource.Token.ThrowIfCancellationRequested();
            }

            return analysisModel;
        }

        private void AddCaseLoads(IList<IDRCalcCase2D> cases, bool updateLS,
            IDictionary<IDRCalcCase2D, IList<Tuple<SolverLoadCase, SubCaseType>>> loadCasesMap)
        {
            foreach (var drCalcCase in cases)
            {
                // The per-case solver load map from CollectSolverCases feeds the impulse cases for
                // that same case. The combination ids are not used.
                CollectSolverCases(drCalcCase, updateLS, out var loadCombinationIds, out var loadCasesMap1, loadCasesMap);
                AddImpulseCases(drCalcCase, loadCasesMap1);
            }
        }

        private void ApplyPrestressCases(IList<IDRCalcCase2D> cases)
        {
            foreach (var drCalcCase in cases)
            {
                ProcessTensionLoads(drCalcCase.Tendon2Ds);
            }
        }

        private void AssignTendonLoads(IList<IDRCalcCase2D> calcCases, bool updateLS, bool bCalcLocked,
            TendonElementMaps tendonElementMaps, bool useCaseResults)
        {
            // Holds every model calculation case except shrinkage cases. These are the candidates
            // searched for the owner of each locked-in tendon.
            var allTendons = drModel.CalcCases
                .OfType<IDRCalcCase2D>()
                .Where(x => x.CalcCaseType != CalcCaseType.Shrinkage)
                .ToList();

            // The set removes duplicates, so a case reached from several combined-load cases gets
            // its tendon model built only once.
            var checkInvalidWorkLines = new HashSet<IDRCalcCase2D>();

            foreach (var drCalcCase in calcCases)
            {
                // Locked-nonlinearity cases build their own tendon model. Cases with combined
                // loads instead add the main cases that own their locked-in tendons.
                if (drCalcCase.CalcCaseType == CalcCaseType.CalculatingNFromPPlusKLockedNonlinearity)
                    checkInvalidWorkLines.Add(drCalcCase);
                else if (HasCombinedLoads(drCalcCase))
                {
                    foreach (var item in CalcCaseUtils.GetTendonsAndLossesListFromLockedIn(drCalcCase))
                    {
                        var filter = new TendonFilter();
                        filter.tendon = item;
                        var mainCalcCase = allTendons.Find(filter.MatchesCase);
                        // A tendon with no owning case is skipped.
                        if (mainCalcCase != null)
                            checkInvalidWorkLines.Add(mainCalcCase);
                    }
                }
            }

            foreach (var drCalcCase in checkInvalidWorkLines)
            {
                // Only the first item of each tendon-and-losses pair is passed as the tendon list.
                CreateTendonModel(drCalcCase,
                    CalcCaseUtils.GetTendonsAndLossesListFromLockedIn(drCalcCase).Select(x => x.Item1).ToList(),
                    updateLS, bCalcLocked, null, true, tendonElementMaps, useCaseResults);
            }
        }
    }
}
