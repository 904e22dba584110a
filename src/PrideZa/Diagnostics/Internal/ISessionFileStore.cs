namespace PrideZa.Diagnostics.Internal
{
	/// <summary>Service that keeps the files of the current session (logs and the like) for the error handling; registered for it, its callers use no member of it.</summary>
	public interface ISessionFileStore
	{
	}
}
