namespace PrideZa.Diagnostics.Internal
{
	/// <summary>Service that tells which environment the application runs in, registered for the error handling; its callers use no member of it.</summary>
	public interface IIdeaEnvironmentTypeProvider
	{
	}
}
