/*
 * A Redux action carrying a tree group Id and a nullable expanded flag.
 */
namespace PrideZa.Store.Actions
{
	using Redux;

	public class DesignTabTreeGroupIsExpandedChangedAction : IAction
	{
		public DesignTabTreeGroupIsExpandedChangedAction(int groupId, bool? value)
		{
			GroupId = groupId;
			Value = value;
		}

		public int GroupId { get; }

		public bool? Value { get; }
	}
}
