namespace ElriRio
{
	/// <summary>
	/// Outcome of comparing a test file with its check file.
	/// </summary>
	public enum CompareResult
	{
		OK,
		DIFF
	}
}
