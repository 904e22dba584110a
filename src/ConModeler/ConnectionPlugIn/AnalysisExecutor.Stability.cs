/*
 * Runs the stability analysis of a connection, which depends on a plastic analysis run first.
 * StabilityAnalysis continues only when RunPlastictyBefore returns true.
 * PrepareTasksForStabilityAnalysis then clears buckling results, checks the model, builds the
 * stability models and collects their paths into solver tasks. Those tasks run through the solver
 * service while the call waits. The plasticityForStability flag, set to true in the constructor,
 * is passed to the analysis editor that builds these models.
 */
using CI.K2Solver;
using ConModeler.ConnectionPlugIn.Service.Tools;
using SyneLin.ConnectionBuilder;
using SyneLin.ConnectionCalculator.FireDesign;
using PrideZa.Diagnostics.Checks;
using System.Collections.Generic;
using System.Threading;

namespace ConModeler.ConnectionPlugIn
{
    public class AnalysisExecutorStability : AnalysisExecutor
    {
        public AnalysisExecutorStability(IConFemSolverService solverService, IConItemFEM conItemFEM, CancellationToken cancellationToken,
            IFireDesignService fireDesignService) : base(solverService, conItemFEM, cancellationToken, fireDesignService)
        {
            // This is an inherited field. Setting it to true means the editor created in
            // PrepareTasksForStabilityAnalysis receives true, where the capacity executor passes
            // false.
            plasticityForStability = true;
        }
        public bool StabilityAnalysis(bool silent, out List<FemSolverServiceTask> solverTasks)
        {
            // When the preceding plastic step does not return true, the method returns false with
            // an empty task list and prepares nothing.
            bool RunPlastictyIfNeeded = RunPlastictyBefore(silent);
            solverTasks = new List<FemSolverServiceTask>();
            if (RunPlastictyIfNeeded)
            {
                // When the model check inside this call fails, no tasks are added to solverTasks.
                PrepareTasksForStabilityAnalysis(ref solverTasks);
                SolverService.RunAnalysis(solverTasks, silent).WaitOnNonUiThread();
                bool wasCanceled = false;
                foreach (var solverTask in solverTasks)
                {
                    if ((solverTask.SolverTaskStatus.CurrentStatus & SolverStatus.Canceled) > 0)
                    {
                        wasCanceled = true;
                        break;
                    }
                }
                // This is reset whether or not a task was canceled. The method returns false when
                // any task carries the Canceled flag.
                ConItemFEM.ResultsLoaded = false;
                return !wasCanceled;
            }
            else
            {
                return false;
            }
        }

        public bool PrepareTasksForStabilityAnalysis(ref List<FemSolverServiceTask> solverTasks)
        {
            ConItemFEM.DeleteResultsBuckling();
            IConnectionSetup ConnSetup = ConnItem.ConnectionAnalysisSetup;

            // The stability model is created once and reused on later runs. The mesh data below is
            // still written to the main AnalysisModel.
            if (ConItemFEM.AnalysisModelStability == null)
                ConItemFEM.AnalysisModelStability = new AnalysisModel.AnalysisModelK2();

            var ces = new ConnectionEditorAnalysis(ConnItem.ConnectionID, ConnItem.ProjectPathRoot,
                plasticityForStability);

            ConnectionSetupHelper.SetMeshData(ConItemFEM.AnalysisModel, ConnSetup, ConnItem.DataWs);
            // This collects solver model paths keyed by integer. It is passed to
            // CreateModelsForStabilAnalysis together with both analysis models, then to
            // FillSolverTasks.
            IDictionary<int, string> NamePaths = new Dictionary<int, string>();

            if (ConnectionModelChecker.CheckModelForAnalysis(ConItemFEM.ConItemModel.ConnectionModel, ConnSetup, ConnItem.DataWs,
                    ConItemFEM.CalcCases, ConItemFEM.ConItemModel.ScriptContext.NonConformityIssues) == false)
            {
                return false;
            }

            IList<GALVENO.StructModel.Structure.IMember2D> members = null;
            ces.CreateModelsForStabilAnalysis(ConItemFEM.ConItemModel.ConnectionModel, ConItemFEM.AnalysisModel,
                ConItemFEM.AnalysisModelStability, ConItemFEM.CalcCases, NamePaths, out members);

            FillSolverTasks(NamePaths, ref solverTasks);
            return true;

        }
    }
}
