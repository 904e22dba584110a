/*
 * Builds the next message list for each dispatched action: opening a project or setting messages
 * replaces it, a BIM action appends only new messages, and other actions keep it.
 */
using SyneLin.BimToConnections.Model;
using SyneLin.IdeaProject.Containers;
using SyneLin.WsBasicTypes;
using Newtonsoft.Json.Linq;
using Redux;
using PrideZa.Store.Actions;
using System.Collections.Generic;
using System.Linq;
using System.Collections.Immutable;
using PrideZa.Store.Helpers;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Message;
using SyneLin.OpenModel.Connection;

namespace PrideZa.Store.Reducers
{
    internal static class MessagesReducer
	{
		public static ImmutableList<OpenMessage> Invoke(ImmutableList<OpenMessage> state, IAction action)
		{
			switch (action)
			{
				case ProjectOpenedAction projectOpenedAction:
					return projectOpenedAction.ImportMessages;
				case BimAction bim when bim.Messages?.Messages is { } messages:
					// Except drops messages already in state and repeats within the batch, so [a,
					// b, b] added to [a] gives [a, b].
					return state.AddRange(messages.Except(state, OpenMessageEqualityComparer.Instance));
				case BimAction:
					return state;
				case SetMessagesAction setMessages:
					return setMessages.Messages;

				default:
					return state;
			}
		}
	}
}
