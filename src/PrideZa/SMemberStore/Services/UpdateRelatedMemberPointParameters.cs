namespace PrideZa.SMemberStore.Services
{
	/// <summary>The points of a related member to put in the substructure.</summary>
	public class UpdateRelatedMemberPointParameters
	{
	}
}
