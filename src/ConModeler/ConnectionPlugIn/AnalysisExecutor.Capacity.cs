/*
 * Runs the maximum-capacity plastic analysis of a connection. PlasticAnalysisMaxCapacity calls
 * PrepareTasksForMaxCapacityAnalysis, which clears old results, sets up the mesh, checks the
 * model, writes the solver models and turns their paths into solver tasks. It then runs those
 * tasks through the solver service and waits until they finish. It returns true only when
 * preparation passed and no task ended canceled.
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
    public class AnalysisExecutorCapacity : AnalysisExecutor
    {
        public AnalysisExecutorCapacity(IConFemSolverService solverService, IConItemFEM conItemFEM, CancellationToken cancellationToken, IFireDesignService fireDesignService) : base(solverService, conItemFEM, cancellationToken, fireDesignService)
        {
        }

        /// <summary>
        /// solverTasks is always assigned. When the model check fails, the method returns false and
        /// the list stays empty because no tasks were added.
        /// </summary>
        public bool PlasticAnalysisMaxCapacity(bool silent, out List<FemSolverServiceTask> solverTasks)
        {
            solverTasks = new List<FemSolverServiceTask>();
            bool MemebersBuilded = PrepareTasksForMaxCapacityAnalysis(ref solverTasks);
            if (MemebersBuilded == false)
            {
                return false;
            }

            SolverService.RunAnalysis(solverTasks, silent).WaitOnNonUiThread();
            bool wasCanceled = false;
            foreach (var solverTask in solverTasks)
            {
                // Canceled is tested as a bit flag, so it still counts when the status combines it
                // with other flags. A single canceled task is enough to fail the whole run.
                if ((solverTask.SolverTaskStatus.CurrentStatus & SolverStatus.Canceled) > 0)
                {
                    wasCanceled = true;
                    break;
                }
            }
            if (wasCanceled)
            {
                return false;
            }
            // This is reached only on a completed run, so the new results get loaded again. A
            // canceled run returns before this line and leaves the flag unchanged.
            ConItemFEM.ResultsLoaded = false;
            return true;
        }

        private bool PrepareTasksForMaxCapacityAnalysis(ref List<FemSolverServiceTask> solverTasks)
        {
            // Old results are deleted before the model check, so even a failed check leaves no
            // stale results behind.
            ConItemFEM.DeleteResults();
            IConnectionSetup ConnSetup = ConnItem.ConnectionAnalysisSetup;
            // The last argument is false here, whereas the stability executor passes its
            // plasticityForStability field in the same position.
            var ces = new ConnectionEditorAnalysis(ConnItem.ConnectionID, ConnItem.ProjectPathRoot,
                false);
            ConnectionSetupHelper.SetMeshData(ConItemFEM.AnalysisModel, ConnSetup, ConnItem.DataWs);

            // This is set after SetMeshData, so the check type is not taken from that mesh setup.
            ConItemFEM.AnalysisModel.MeshSetupData.AnalysisCheck = MeshAnalysisCheck_enum.MaxCapacity;
            if (ConnectionModelChecker.CheckModelForAnalysis(ConItemFEM.ConItemModel.ConnectionModel, ConnSetup, ConnItem.DataWs,
                    ConItemFEM.CalcCases, ConItemFEM.ConItemModel.ScriptContext.NonConformityIssues) == false)
            {
                return false;
            }

            IList<GALVENO.StructModel.Structure.IMember2D> members = null;
            // The returned solver model paths and the generated 2D members are stored on
            // ConItemFEM. The same paths then feed FillSolverTasks.
            ConItemFEM.NasPaths = ces.CreateModelsForMaxCapacity(ConItemFEM.ConItemModel.ConnectionModel,
                ConItemFEM.AnalysisModel, ConItemFEM.CalcCases, out members, fireDesignService, ConnSetup, ConnItem.DataWs.HeaderData.CodeDependentData);
            ConItemFEM.StructMembers2D = members;

            FillSolverTasks(ConItemFEM.NasPaths, ref solverTasks);
            return true;
        }
    }
}
