namespace GALVENO.Results
{
	/// <summary>
	/// One presented result value: Index picks it from the result array, Factor scales it.
	/// </summary>
	public interface IResultsProperty
	{
		int Index { get; }

		float Factor { get; }
	}
}
