namespace PrideZa.SMemberStore.Services
{
	/// <summary>The design members to delete from a substructure.</summary>
	public class DeleteDesignMembersInSubstructureParameters
	{
	}
}
