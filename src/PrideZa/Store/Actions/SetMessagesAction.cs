using System.Collections.Immutable;
using Redux;
using SyneLin.OpenModel.Message;

namespace PrideZa.Store.Actions
{
	/// <summary>Puts the messages given in place of the messages of the project.</summary>
	public class SetMessagesAction : IAction
	{
		public SetMessagesAction(ImmutableList<OpenMessage> messages)
		{
			Messages = messages;
		}

		public ImmutableList<OpenMessage> Messages { get; }
	}
}
