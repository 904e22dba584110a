namespace CI.K2Solver
{
	/// <summary>States of a solver task. Failed carries the failure bit (0x40000000) callers test.</summary>
	public enum SolverTaskState
	{
		Created = 0,
		Running = 1,
		Finished = 2,
		Failed = 0x40000000,
	}
}
