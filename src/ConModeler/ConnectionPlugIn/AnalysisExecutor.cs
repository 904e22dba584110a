using CI.K2Solver;
using SyneLin.ConnectionCalculator.FireDesign;
using System;
using System.Collections.Generic;
using System.Threading;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Stand-in for the connection engine's finite element analysis executor (the engine that
	/// builds the analysis models of a connection is not part of this code). It keeps what it is
	/// given and turns model files into solver tasks; every analysis that needs models built
	/// throws NotSupportedException.
	/// </summary>
	public class AnalysisExecutor
	{
		private const string NoEngine = "The connection engine is not in the repository.";

		protected readonly CancellationToken cancellationToken;
		protected readonly IFireDesignService fireDesignService;
		protected bool plasticityForStability;

		public AnalysisExecutor(IConFemSolverService solverService, IConItemFEM conItemFEM, CancellationToken cancellationToken, IFireDesignService fireDesignService)
		{
			SolverService = solverService;
			ConItemFEM = conItemFEM;
			this.cancellationToken = cancellationToken;
			this.fireDesignService = fireDesignService;
		}

		protected IConFemSolverService SolverService { get; }

		protected IConItemFEM ConItemFEM { get; }

		protected IConnItemPersitence ConnItem => ConItemFEM.ConnItemPersitence;

		public bool PlasticAnalysisDefault(bool silent, out List<FemSolverServiceTask> solverTasks) => throw new NotSupportedException(NoEngine);

		public bool PlasticAnalysisML(bool silent, out List<FemSolverServiceTask> solverTasks) => throw new NotSupportedException(NoEngine);

		protected bool RunPlastictyBefore(bool silent) => throw new NotSupportedException(NoEngine);

		protected bool PrepareTasksForPlasticAnalysisProcess(ref List<FemSolverServiceTask> solverTasks, IDictionary<int, double> totalFactors) => throw new NotSupportedException(NoEngine);

		/// <summary>Adds one solver task a model file, keyed by its calculation case id.</summary>
		protected void FillSolverTasks(IDictionary<int, string> nasPaths, ref List<FemSolverServiceTask> solverTasks)
		{
			foreach (var nasPath in nasPaths)
			{
				solverTasks.Add(new FemSolverServiceTask(nasPath.Key, nasPath.Value));
			}
		}
	}
}
