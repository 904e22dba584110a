/*
 * Store action that hands member data for an update to the MemberDataAction base.
 */
using Redux;

namespace PrideZa.SMemberStore.Actions
{
	public class UpdateMemberDataAction : MemberDataAction
	{
		public UpdateMemberDataAction(CI.ProjectData.IMemberData memberData) : base(memberData)
		{
		}
	}
}
