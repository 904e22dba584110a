namespace AnalysisModel
{
	/// <summary>The status of the solver for a model: whether its results are valid, and its message.</summary>
	public interface ISolverStatus
	{
		string Message { get; }

		bool IsValid();
	}
}
