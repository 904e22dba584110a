using SyneLin.Connections.Data;

namespace PrideZa.SMemberStore.Actions
{
	/// <summary>Appends the operation to the operations of the design member.</summary>
	public class AddMemberOperationAction : MemberOperationAction
	{
		public AddMemberOperationAction(int designMemberId, ConnectionCmdData operation) : base(designMemberId, operation)
		{
		}
	}
}
