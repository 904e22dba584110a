/*
 * Redux action carrying a selected item type and a list of integer positions; the list reference
 * is stored as passed, so later changes by the caller show through.
 */
using PrideZa.Store.States;
using Redux;
using System;
using System.Collections.Generic;

namespace PrideZa.Store.Actions
{
	public class PositionChangedAction : IAction
	{
		public PositionChangedAction(SelectedItemType type, List<int> positions)
		{
			Type = type;
			Positions = positions;
		}

		public SelectedItemType Type { get; }
		public List<int> Positions { get; }
	}
}
