/*
 * Store action carrying a design member id and its modified connection operation, both passed to
 * the MemberOperationAction base.
 */
using CI.Common.Store.Actions;
using SyneLin.Connections.Data;
using Redux;

namespace PrideZa.SMemberStore.Actions
{
	public class UpdateMemberOperationAction : MemberOperationAction
	{
		public UpdateMemberOperationAction(int designMemberId, ConnectionCmdData modifiedOperation) : base(designMemberId, modifiedOperation)
		{
		}
	}
}
