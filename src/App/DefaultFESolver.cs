/*
 * Two IFESolver implementations repair the snap file at workingDir plus relativePath before
 * building or solving an analysis model. StructuralSolverService loads the model from that file
 * and dispatches it, with thermal results when they are available. It then registers the active
 * design situation's descriptor as a linear model and activates its load cases.
 * LoadCaseSolverService only repairs the file when generating, and solves the first load case of
 * the structural model through a LoadCaseRunner.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GALVENO.Results;
using GALVENO.Services.Common;
using GALVENO.StructModel;

namespace App
{
    internal partial class StructuralSolverService : IFESolver
    {
        public StructuralSolverService()
        {
        }

        public GALVENO.StructModel.IAnalysisModelDescriptor GenerateAnalysisModel(GALVENO.Services.Common.IServiceInputParam serviceInputParam, string workingDir, string relativePath, out AnalysisModel.IAnalysisModel analysisModel)
        {
            //generation model
            string snapFilePath = Path.Combine(workingDir, relativePath);
            // The repair runs only when the file exists, but the load further down uses the same
            // path either way.
            if (File.Exists(snapFilePath))
            {
                // fix the snap file
                FileLocator.FixSnapFile(snapFilePath, true);
            }

            IThermalResults thermalResults = null;
            // Thermal results stay null unless thermal analysis is active and a temperature design
            // situation with a solver result manager exists; in every other case the dispatcher
            // receives null.
            if (serviceInputParam.DesignCases.Setup.ThermalAnalysis.IsActive)
            {
                var temperatureModel = serviceInputParam.DesignCases.DesignSituations.GetByAnalysisType(AnalysisType.Temperature).FirstOrDefault();
                if (temperatureModel != null)
                {
                    var solverResultManager = serviceInputParam.Results.GetSolverResultManager(temperatureModel);
                    if (solverResultManager != null)
                    {
                        thermalResults = ResultManager.GetTemperatureResults(solverResultManager, serviceInputParam, true);
                    }
                }
            }
            analysisModel = ResultManager.LoadOpenModelFromLorderelFile(snapFilePath);

            // creation of the model descriptor
            var dispatcher = new AnalysisModelCreator.StructuralAnalysisDispatch();
            // The dispatcher takes this empty map by ref; nothing here reads it after the call.
            IDictionary<int, Tuple<AnalysisModelCreator.TensionStiffeningInputParametrContainer, AnalysisModelCreator.TensionStiffeningInputParametrContainer>> tensionStiffening = new Dictionary<int, Tuple<AnalysisModelCreator.TensionStiffeningInputParametrContainer, AnalysisModelCreator.TensionStiffeningInputParametrContainer>>();
            bool membranalStress = false;
            dispatcher.DispatchAnalysisModel(analysisModel, serviceInputParam.DesignCases, serviceInputParam.DesignCases.Setup, ref tensionStiffening, membranalStress, thermalResults, null, null, false);

            // The descriptor is taken from the active design situation, not newly created. It is
            // set to linear analysis with the StressBlocks solver and this relative path, marked
            // unchanged, and then added to the design situations.
            var descriptor = serviceInputParam.DesignCases.ActiveDesignSituation.Descriptor;

            descriptor.AnalysisType = AnalysisType.Linear;
            descriptor.SupportedSolver = SolverType.StressBlocks;

            descriptor.RelativePathToStructuralModel = relativePath;
            descriptor.Changed = false;

            serviceInputParam.DesignCases.DesignSituations.Add(descriptor);
            // Load cases are activated only after the descriptor has been added, using the model
            // loaded above.
            serviceInputParam.Results.ActivateLoadCases(descriptor, analysisModel);

            return descriptor;
        }
    }

    internal class LoadCaseSolverService : IFESolver
    {
        public GALVENO.StructModel.IAnalysisModelDescriptor GenerateAnalysisModel(GALVENO.Services.Common.IServiceInputParam serviceInputParam, string workingDir, string relativePath, out AnalysisModel.IAnalysisModel analysisModel)
        {
            //generation model
            string snapFilePath = Path.Combine(workingDir, relativePath);
            if (File.Exists(snapFilePath))
            {
                // fix the snap file
                FileLocator.FixSnapFile(snapFilePath, true);
            }
            // Generation here yields neither a model nor a descriptor, so callers get null for
            // both.
            analysisModel = null;
            return null;
        }

        public bool RunFESolver(string workingDir, GALVENO.Services.Common.IServiceInputParam serviceInputParam, IAnalysisModelDescriptor descriptor, out object result)
        {
            var solverManager = new LoadCaseRunner(serviceInputParam, workingDir);
            result = null;
            GALVENO.StructModel.Loading.ILoadCase lcase = null;
            // Only the first load case in the container's values is solved; if the container is
            // empty, lcase stays null and is passed to SolveModel as is.
            lcase = serviceInputParam.DesignCases.StructuralModel.GetContainer<GALVENO.StructModel.Loading.ILoadCase>().Items.Values.FirstOrDefault();
            bool retVal = solverManager.SolveModel(lcase);
            // result is always null here; only the flag from SolveModel reports the outcome.
            return retVal;
        }
    }
}
