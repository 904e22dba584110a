using CI.ProjectData;
using Redux;

namespace PrideZa.SMemberStore.Actions
{
	/// <summary>An action that carries one member data item.</summary>
	public abstract class MemberDataAction : IAction
	{
		protected MemberDataAction(IMemberData memberData)
		{
			MemberData = memberData;
		}

		public IMemberData MemberData { get; }
	}
}
