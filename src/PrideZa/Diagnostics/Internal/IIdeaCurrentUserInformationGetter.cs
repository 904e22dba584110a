namespace PrideZa.Diagnostics.Internal
{
	/// <summary>Service that tells who the current user is, registered for the error handling; its callers use no member of it.</summary>
	public interface IIdeaCurrentUserInformationGetter
	{
	}
}
