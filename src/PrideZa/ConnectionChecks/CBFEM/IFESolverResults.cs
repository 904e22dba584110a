/*
 * Read-only outcome of a plastic FE run, giving a success flag and the solver tasks.
 */
using CI.K2Solver;
using System.Collections.Generic;

namespace PrideZa.ConnectionChecks.CBFEM
{
	public interface IFESolverResults
    {
		bool Success { get; }

		List<FemSolverServiceTask> SoverTasks { get; }
	}
}
