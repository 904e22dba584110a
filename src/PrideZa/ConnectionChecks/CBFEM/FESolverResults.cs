/*
 * Internal, settable implementation of IFESolverResults that PlasticFEAnalysis.RunAnalysis fills
 * and returns through the read-only interface.
 */
using CI.K2Solver;
using System.Collections.Generic;

namespace PrideZa.ConnectionChecks.CBFEM
{
	internal class FESolverResults : IFESolverResults
	{
		public bool Success { get; set; }

		public List<FemSolverServiceTask> SoverTasks { get; set; }
	}
}
