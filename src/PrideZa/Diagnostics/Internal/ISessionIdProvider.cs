namespace PrideZa.Diagnostics.Internal
{
	/// <summary>Service that tells the id of the current session, registered for the error handling; its callers use no member of it.</summary>
	public interface ISessionIdProvider
	{
	}
}
