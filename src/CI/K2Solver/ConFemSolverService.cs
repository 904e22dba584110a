using System.Collections.Generic;
using System.Threading.Tasks;

namespace CI.K2Solver
{
	/// <summary>
	/// Stand-in for the finite element solver program (an outside engine that is not part of this
	/// code). No solver is available here, so every task ends as failed with a message saying so;
	/// callers then take their "solver failed" path.
	/// </summary>
	public class ConFemSolverService : IConFemSolverService
	{
		public Task RunAnalysis(List<FemSolverServiceTask> tasks, bool silent)
		{
			foreach (var task in tasks)
			{
				task.SolverTaskStatus.CurrentStatus = SolverTaskState.Failed;
				task.SolverTaskStatus.Message = "No finite element solver is available.";
			}
			return Task.CompletedTask;
		}
	}
}
