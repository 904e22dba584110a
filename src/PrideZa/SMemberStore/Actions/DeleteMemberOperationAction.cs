using SyneLin.Connections.Data;

namespace PrideZa.SMemberStore.Actions
{
	/// <summary>Removes the operation from the operations of the design member.</summary>
	public class DeleteMemberOperationAction : MemberOperationAction
	{
		public DeleteMemberOperationAction(int designMemberId, ConnectionCmdData operation) : base(designMemberId, operation)
		{
		}
	}
}
