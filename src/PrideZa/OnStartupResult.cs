namespace PrideZa
{
	/// <summary>
	/// What the asynchronous startup of an application reports to its caller.
	/// </summary>
	public class OnStartupResult
	{
	}
}
