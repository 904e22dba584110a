using Redux;
using SyneLin.Connections.Data;

namespace PrideZa.SMemberStore.Actions
{
	/// <summary>An action on one operation of the operations list of a design member.</summary>
	public abstract class MemberOperationAction : IAction
	{
		protected MemberOperationAction(int designMemberId, ConnectionCmdData operation)
		{
			Uid = designMemberId;
			Operation = operation;
		}

		/// <summary>The id of the design member whose operations change.</summary>
		public int Uid { get; }

		public ConnectionCmdData Operation { get; }
	}
}
