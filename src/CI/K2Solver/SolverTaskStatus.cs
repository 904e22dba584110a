namespace CI.K2Solver
{
	/// <summary>Status of a solver task; the caller tests the failure bit of CurrentStatus.</summary>
	public class SolverTaskStatus
	{
		public SolverTaskState CurrentStatus { get; set; } = SolverTaskState.Created;

		public string Message { get; set; }
	}
}
