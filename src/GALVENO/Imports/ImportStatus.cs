namespace GALVENO.Imports
{
	/// <summary>
	/// Outcome of importing a model document; Success is the default.
	/// </summary>
	public enum ImportStatus
	{
		Success,
		Failed,
		Cancelled
	}
}
