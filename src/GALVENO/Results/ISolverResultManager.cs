namespace GALVENO.Results
{
	/// <summary>
	/// Manager of the solver's result files of an analysis model, handed to result commands and
	/// repositories.
	/// </summary>
	public interface ISolverResultManager
	{
	}
}
