namespace PrideZa.ConnectionChecks.Service
{
	/// <summary>
	/// How the user added a connection from the new item wizard; sent with the add event.
	/// </summary>
	public enum AddConnectionEventType
	{
	}
}
