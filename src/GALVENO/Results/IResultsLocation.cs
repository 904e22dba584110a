namespace GALVENO.Results
{
	/// <summary>
	/// Where a set of results lies, relative to the analysis model's directory.
	/// </summary>
	public interface IResultsLocation
	{
		string RelativeResultLocation { get; }
	}
}
