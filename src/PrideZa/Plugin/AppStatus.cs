namespace PrideZa.Plugin
{
	/// <summary>
	/// The state of the application a BIM plugin talks to; a client starts as Started.
	/// </summary>
	public enum AppStatus
	{
		Started,
	}
}
