namespace CI.K2Solver
{
	/// <summary>
	/// One solver run: the solver input file of a calculation case (by its id) and the status the
	/// solver service reports for it.
	/// </summary>
	public class FemSolverServiceTask
	{
		public FemSolverServiceTask(int calcCaseId, string solverInputFile)
		{
			CalcCaseId = calcCaseId;
			SolverInputFile = solverInputFile;
			SolverTaskStatus = new SolverTaskStatus();
		}

		public int CalcCaseId { get; }

		public string SolverInputFile { get; }

		public SolverTaskStatus SolverTaskStatus { get; }
	}
}
