/*
 * Releases loaded analysis results held by a Results object so that their model handles, stored
 * load-case data and thermal files can be freed. ProcessResults is the entry point: it passes the
 * requested solver analysis types to UnLoadFemLoadCasesResults, which unloads per-load-case
 * results from the FEM result storage and closes analysis models. It then nulls the matching
 * sections of a cloned check result, disposing thermal results when a nonlinear or modal type is
 * requested, and finally disposes parametric results. An empty type list means the default set
 * from CreateDefaultAnalysisTypes in most steps, while the linear step falls back to Linear alone.
 * The remaining helpers dispose or obtain the check-result storage and thermal results, locating
 * files from the project's working directory and the input model id.
 */
using System.Collections.Generic;
using System.IO;
using CI.CheckResultStorage;
using GALVENO.Results;
using GALVENO.Services.CheckResults;
using SyneLin;
using PrideZa.SMemberStore.IOWrapping.Helpers;
using PrideZa.SMemberStore.States;
using PrideZa.Structure.Results;

namespace MemberStoreReducers
{
    internal static partial class ResultsPostProcessor
    {
        /// <summary>
        /// Unloads results of the given analysis types.
        /// </summary>
        /// <param name="results"></param>
        /// <param name="analysisTypes">Filter FEM result types to unload. If empty - the default FEM results types are unloaded</param>
        internal static PrideZa.Structure.Results.Results ProcessResults(PrideZa.Structure.Results.Results results, IIdeaProject projectItem, InputModel inputModel, params AnalysisModel.SolverAnalysisType[] analysisTypes)
        {
            if (results?.FemResults != null)
            {
                // FEM
                UnLoadFemLoadCasesResults(results.FemResults, analysisTypes);
                // Analysis model
                if (results.FemResults?.AnalysisModel == null || (results.FemResults.AnalysisModel?.IsEmpty ?? false))
                {
                    // The whole FemResults section is dropped only when the main analysis model is
                    // now null or empty and no secondary analysis model exists either.
                    if (results.FemResults?.SecondaryAnalysisModel == null)
                    {
                        results.FemResults = null;
                    }
                }
            }

            // check result
            if (results?.CheckResult != null)
            {
                // The changes below are made on a clone, which replaces results.CheckResult only
                // at the end.
                SMemberCheckResults checkResults = results.CheckResult.Clone();
                ICheckResultStorage storage = checkResults.Storage;
                // Everything in the check-result storage is unloaded whatever types were
                // requested; a null storage is skipped.
                storage?.UnloadAll();

                // Reassigned only here, after the FEM step, so an empty list selects the default
                // types for the switch; a null array stays null and the loop runs zero times,
                // because comparing with a null length is false.
                analysisTypes = GetAnalysisTypesOrDefault(analysisTypes);
                bool unloadThermalResults = false;
                for (int i = 0; i < analysisTypes?.Length; i++)
                {
                    // Types with no case, such as Linear, leave the check result untouched.
                    // CombinedBucklings and FirstOrderIterated both clear FirstOrderIterated, and
                    // those two plus ModalData also mark thermal results for release.
                    switch (analysisTypes[i])
                    {
                        case AnalysisModel.SolverAnalysisType.FirstOrder:
                            checkResults.FirstOrder = null;
                            break;
                        case AnalysisModel.SolverAnalysisType.SecondOrder:
                            checkResults.SecondOrder = null;
                            break;
                        case AnalysisModel.SolverAnalysisType.EigenBuckling:
                            checkResults.EigenBuckling = null;
                            break;
                        case AnalysisModel.SolverAnalysisType.CombinedBucklings:
                            checkResults.FirstOrderIterated = null;
                            unloadThermalResults = true;
                            break;
                        case AnalysisModel.SolverAnalysisType.FirstOrderIterated:
                            checkResults.FirstOrderIterated = null;
                            unloadThermalResults = true;
                            break;
                        case AnalysisModel.SolverAnalysisType.ModalData:
                            checkResults.ModalData = null;
                            unloadThermalResults = true;
                            break;
                    }
                }

                if (unloadThermalResults)
                {
                    // The path is built from the project's working directory and the input model
                    // id, so projectItem and inputModel must be non-null whenever thermal results
                    // are released.
                    string thermalResultsPath = CalculationFilesPaths.GetThermalResultsPath(CalculationFilesDirectories.Get(projectItem.WorkingDirectory, inputModel.Id));
                    if (checkResults.ThermalResults == null)
                    {
                        // Thermal results not yet in memory are read from the path first, so the
                        // block below can dispose them and call Release for that same path.
                        checkResults.ThermalResults = ThermalResultsReader.Read(thermalResultsPath, true);
                    }

                    if (checkResults.ThermalResults != null)
                    {
                        checkResults.ThermalResults.Dispose();
                        checkResults.ThermalResults = null;
                        // Release is reached only when a thermal results object existed, whether
                        // already loaded or just read.
                        ThermalResultsReader.Release(thermalResultsPath);
                    }
                }

                results.CheckResult = checkResults;
            }

            // unload parametric results
            if (results?.ParametricResults != null)
            {
                // Parametric results are released in full regardless of the requested analysis
                // types: unloaded, disposed, then detached.
                results.ParametricResults.UnloadAll();
                results.ParametricResults.Dispose();
                results.ParametricResults = null;
            }

            // The same instance is returned with its sections nulled in place; a null input
            // returns null.
            return results;
        }

        /// <summary>
        /// Works through three groups in order (main analysis model, nonlinear and modal models,
        /// linear model), each mapping solver types to the load-case names whose results are
        /// unloaded from ResultStorage; requested types missing from a group's map are skipped. The
        /// result cache is cleared at the end whether or not any model was present.
        /// </summary>
        private static void UnLoadFemLoadCasesResults(FemResults femResults, params AnalysisModel.SolverAnalysisType[] analysisTypes)
        {
            if (femResults.AnalysisModel != null)
            {
                // Keys are the three types tied to the main analysis model; a null load-case map
                // yields a null collection for its key.
                var femLoadCases = new Dictionary<AnalysisModel.SolverAnalysisType, ICollection<string>>
                {
                    { AnalysisModel.SolverAnalysisType.FirstOrder, femResults.FirstOrderLoadCases?.Values },
                    { AnalysisModel.SolverAnalysisType.SecondOrder, femResults.SecondOrderLoadCases?.Values },
                    { AnalysisModel.SolverAnalysisType.EigenBuckling, femResults.EigenBucklingLoadCases?.Values },
                };
                AnalysisModel.SolverAnalysisType[] defaultAnalysisTypes = CreateDefaultAnalysisTypes();
                AnalysisModel.SolverAnalysisType[] analysisTypesToUnload = GetAnalysisTypesOrDefault(analysisTypes);

                foreach (AnalysisModel.SolverAnalysisType analysisType in analysisTypesToUnload)
                {
                    if (!femLoadCases.TryGetValue(analysisType, out ICollection<string> loadCases))
                    {
                        continue;
                    }

                    foreach (string loadCase in loadCases)
                    {
                        femResults.ResultStorage.Unload(loadCase);
                    }
                }

                // unload model if all FEM results are unloaded
                if (analysisTypesToUnload.Length == defaultAnalysisTypes.Length)
                {
                    // The main model is closed when the number of requested types equals the
                    // number of default types; an empty request is replaced by the default list,
                    // so the counts match and the model is closed.
                    femResults.AnalysisModel.Close();
                    femResults.AnalysisModel.Dispose();
                    femResults.AnalysisModel = null;
                }
            }

            if (femResults.NonlinearAnalysisModel != null || femResults.ModalAnalysisModel != null)
            {
                // FirstOrderIterated reads its load cases from SecondOrderLoadCases, so requesting
                // it unloads the second-order load-case results.
                var nonlinearLoadCases = new Dictionary<AnalysisModel.SolverAnalysisType, ICollection<string>>
                {
                    { AnalysisModel.SolverAnalysisType.CombinedBucklings, femResults.CombinedBucklingsLoadCases?.Values },
                    { AnalysisModel.SolverAnalysisType.FirstOrderIterated, femResults.SecondOrderLoadCases?.Values },
                    { AnalysisModel.SolverAnalysisType.ModalData, femResults.ModalDataLoadCases?.Values },
                };

                foreach (AnalysisModel.SolverAnalysisType analysisType in GetAnalysisTypesOrDefault(analysisTypes))
                {
                    if (!nonlinearLoadCases.TryGetValue(analysisType, out ICollection<string> loadCases))
                    {
                        continue;
                    }

                    foreach (string loadCase in loadCases)
                    {
                        femResults.ResultStorage.Unload(loadCase);
                    }
                }

                // Unlike the main and linear models, the nonlinear and modal models are closed and
                // disposed whenever this block runs, whichever types were requested.
                femResults.NonlinearAnalysisModel?.Close();
                femResults.NonlinearAnalysisModel?.Dispose();
                femResults.NonlinearAnalysisModel = null;

                femResults.ModalAnalysisModel?.Close();
                femResults.ModalAnalysisModel?.Dispose();
                femResults.ModalAnalysisModel = null;
            }

            if (femResults.LinearAnalysisModel != null)
            {
                var linearLoadCases = new Dictionary<AnalysisModel.SolverAnalysisType, ICollection<string>>
                {
                    { AnalysisModel.SolverAnalysisType.Linear, femResults.LinearLoadCases?.Values },
                };
                AnalysisModel.SolverAnalysisType[] linearAnalysisTypes = CreateLinearAnalysisTypes();
                // Emptiness is checked here directly instead of through GetAnalysisTypesOrDefault,
                // so a null or empty request means Linear only, not the default set.
                AnalysisModel.SolverAnalysisType[] linearTypesToUnload = (analysisTypes == null || analysisTypes.Length == 0)
                    ? linearAnalysisTypes
                    : analysisTypes;

                // Counts requested types that have an entry in the map; with only Linear mapped, a
                // request of FirstOrder and SecondOrder gives 0 and keeps the linear model open,
                // while a request containing Linear once gives 1 and closes it.
                int unloadedTypesCount = 0;
                foreach (AnalysisModel.SolverAnalysisType analysisType in linearTypesToUnload)
                {
                    if (!linearLoadCases.TryGetValue(analysisType, out ICollection<string> loadCases))
                    {
                        continue;
                    }

                    unloadedTypesCount++;
                    foreach (string loadCase in loadCases)
                    {
                        femResults.ResultStorage.Unload(loadCase);
                    }
                }

                // unload model if all FEM results are unloaded
                if (linearAnalysisTypes.Length == unloadedTypesCount)
                {
                    femResults.LinearAnalysisModel.Close();
                    femResults.LinearAnalysisModel.Dispose();
                    femResults.LinearAnalysisModel = null;
                }
            }

            femResults.ResultCache.Clear();
        }

        /// <summary>
        /// Disposes and detaches the check-result storage, returning true only if a storage was
        /// present.
        /// </summary>
        private static bool UnloadCheckResultStorage(PrideZa.Structure.Results.Results results)
        {
            if (results?.CheckResult?.Storage != null)
            {
                results.CheckResult.Storage.Dispose();
                results.CheckResult.Storage = null;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Disposes and detaches the thermal results, returning true only if they were present.
        /// </summary>
        private static bool UnloadThermalResults(PrideZa.Structure.Results.Results results)
        {
            if (results?.CheckResult?.ThermalResults != null)
            {
                results.CheckResult.ThermalResults.Dispose();
                results.CheckResult.ThermalResults = null;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the storage already attached to the check result; otherwise opens it from the
        /// calculation directory when its storage file exists, or returns null when results, the
        /// check result or the file is missing. A newly opened storage is not attached to results.
        /// </summary>
        private static ICheckResultStorage GetCheckResultStorage(PrideZa.Structure.Results.Results results, IIdeaProject projectItem, InputModel inputModel)
        {
            if (results == null || results.CheckResult == null)
            {
                return null;
            }

            string directory = CalculationFilesDirectories.Get(projectItem.WorkingDirectory, inputModel.Id);
            if (results.CheckResult?.Storage == null)
            {
                // Existence is tested on the storage file path, while Open receives the storage
                // directory path.
                if (!File.Exists(CalculationFilesPaths.GetCheckResultStoragePath(directory)))
                {
                    return null;
                }

                return CheckResultStorageFactory.Open(CalculationFilesPaths.GetCheckResultStorageDirectory(directory));
            }

            return results.CheckResult.Storage;
        }

        /// <summary>
        /// Returns thermal results already held by the check result, or reads them from the thermal
        /// results file in the calculation directory when it exists; read results are not attached
        /// to the check result, and null is returned when the file is absent.
        /// </summary>
        private static IThermalResults GetThermalResults(PrideZa.Structure.Results.Results results, IIdeaProject projectItem, InputModel inputModel)
        {
            string directory = CalculationFilesDirectories.Get(projectItem.WorkingDirectory, inputModel.Id);
            if (results.CheckResult?.ThermalResults == null)
            {
                string thermalResultsPath = CalculationFilesPaths.GetThermalResultsPath(directory);
                if (!File.Exists(thermalResultsPath))
                {
                    return null;
                }

                return ThermalResultsReader.Read(thermalResultsPath, true);
            }

            return results?.CheckResult?.ThermalResults;
        }

        #region private methods

        /// <summary>
        /// Returns the array unchanged when it is null or has entries, and the default types only
        /// when it is empty; for example [] gives CreateDefaultAnalysisTypes(), [ModalData] stays
        /// [ModalData], and null stays null.
        /// </summary>
        private static AnalysisModel.SolverAnalysisType[] GetAnalysisTypesOrDefault(
                  AnalysisModel.SolverAnalysisType[] analysisTypes)
        {
            return (analysisTypes == null || analysisTypes.Length > 0)
                    ? analysisTypes
                    : CreateDefaultAnalysisTypes();
        }

        /// <summary>
        /// The full linear type set, used both as the default linear request and as the count that
        /// decides whether the linear model is closed.
        /// </summary>
        private static AnalysisModel.SolverAnalysisType[] CreateLinearAnalysisTypes()
                    => new[] { AnalysisModel.SolverAnalysisType.Linear };

        #endregion private methods
    }
}
