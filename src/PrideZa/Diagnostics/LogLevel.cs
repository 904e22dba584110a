namespace PrideZa.Diagnostics
{
	/// <summary>Severity of a log message, lowest first.</summary>
	public enum LogLevel
	{
		Trace,
		Debug,
		Information,
		Warning,
		Error,
		Critical,
	}
}
