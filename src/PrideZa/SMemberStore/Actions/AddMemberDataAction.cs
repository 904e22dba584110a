/*
 * Store action that hands member data to be added to the MemberDataAction base.
 */
using Redux;

namespace PrideZa.SMemberStore.Actions
{
	public class AddMemberDataAction : MemberDataAction
	{
		public AddMemberDataAction(CI.ProjectData.IMemberData memberData) : base(memberData)
		{
		}
	}
}
