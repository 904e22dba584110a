/*
 * Reduces the list of not-containered items: opening a project replaces it with the project's
 * local connections, and every other action keeps it.
 */
using PrideZa.Store.Actions;
using PrideZa.Store.States;
using Redux;
using System.Collections.Immutable;

namespace PrideZa.Store.Reducers
{
	internal static class LocalItemsReducer
	{
		public static ImmutableList<NotContaineredItem> InvokeConnections(ImmutableList<NotContaineredItem> state, IAction action)
		{
			switch (action)
			{
				// CreateRange copies the items, so later changes to the action's collection do not
				// reach the state.
				case OpenProjectAction a: return ImmutableList.CreateRange(a.LocalConnections);
				default: return state;
			}
		}
	}
}
