namespace PrideZa.Diagnostics.ExceptionHandler
{
	/// <summary>How an exception handler dealt with an exception.</summary>
	public enum HandlingResult
	{
		/// <summary>The user was warned and the program goes on.</summary>
		WarningResolved,
	}
}
