/*
 * Runs the plastic finite-element analysis of a connection by picking one analysis executor from
 * the evaluation kind that the IConItemFEM reports. It runs that executor with the stored solver
 * and fire design services. It then packs the success flag and solver tasks into an
 * IFESolverResults. The kinds are tested in a fixed order: max capacity, then total capacity, then
 * machine learning, and the default plastic run takes every other case.
 */
using CI.K2Solver;
using ConModeler.ConnectionPlugIn;
using SyneLin.ConnectionCalculator.FireDesign;
using System.Collections.Generic;
using System.Threading;

namespace PrideZa.ConnectionChecks.CBFEM
{
	public class PlasticFEAnalysis
	{
		private IConFemSolverService SolverService { get; set; }
		private IFireDesignService fireDesignService { get; set; }
		public PlasticFEAnalysis(IConFemSolverService solverService, IFireDesignService fireDesignService)
		{
			this.SolverService = solverService;
			this.fireDesignService = fireDesignService;
		}

		public IFESolverResults RunAnalysis(IConItemFEM conItemFEM, CancellationToken cancellationToken, bool silent = true)
		{
			bool success = false;
			// Each executor call assigns solverTasks through its out argument, so this null is
			// replaced on every path that returns normally.
			List<FemSolverServiceTask> solverTasks = null;
			var returnResults = new FESolverResults();

			// The order of tests matters, because when more than one Is...Evaluation call returns
			// true, the first in this chain wins. Max capacity therefore beats total capacity, and
			// both beat machine learning.
			if (conItemFEM.IsMaxCapacityEvaluation())
			{
				AnalysisExecutorCapacity analysisExecutorCapacity = new AnalysisExecutorCapacity(
					solverService: SolverService,
					conItemFEM: conItemFEM,
					cancellationToken: cancellationToken,
					fireDesignService: fireDesignService);

				success = analysisExecutorCapacity.PlasticAnalysisMaxCapacity(silent, out solverTasks);
			}
			else if (conItemFEM.IsTotalCapacityEvaluation())
			{
				AnalysisExecutorTotal analysisExecutorTotal = new AnalysisExecutorTotal(
					solverService: SolverService,
					conItemFEM: conItemFEM,
					cancellationToken: cancellationToken,
					fireDesignService: fireDesignService);

				success = analysisExecutorTotal.PlasticAnalysisTotalCapacity(silent, out solverTasks);
			}
			else if (conItemFEM.IsMachineLearningEvaluation())
			{
				AnalysisExecutor analysisExecutor = new AnalysisExecutor(
					solverService: SolverService,
					conItemFEM: conItemFEM,
					cancellationToken: cancellationToken,
					fireDesignService: fireDesignService);

				success = analysisExecutor.PlasticAnalysisML(silent, out solverTasks);
			}
			else
			{
				AnalysisExecutor analysisExecutor = new AnalysisExecutor(
					solverService: SolverService,
					conItemFEM: conItemFEM,
					cancellationToken: cancellationToken,
					fireDesignService: fireDesignService);

				success = analysisExecutor.PlasticAnalysisDefault(silent, out solverTasks);
			}

			returnResults.Success = success;
			returnResults.SoverTasks = solverTasks;
			return returnResults;
		}
	}
}
