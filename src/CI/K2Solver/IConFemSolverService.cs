using System.Collections.Generic;
using System.Threading.Tasks;

namespace CI.K2Solver
{
	/// <summary>
	/// Runs the finite element solver on the tasks of a connection analysis. Each task's
	/// SolverTaskStatus tells afterwards whether it finished or failed.
	/// </summary>
	public interface IConFemSolverService
	{
		Task RunAnalysis(List<FemSolverServiceTask> tasks, bool silent);
	}
}
