/*
 * Redux action carrying tree items for the report tab; the given list reference is stored as is.
 */
using System.Collections.Generic;
using CI.TreeDescriptor;
using Redux;

namespace PrideZa.Store.Actions;

public class SetSelectedItemsInReportTabAction : IAction
{
	public IReadOnlyList<ITreeDescriptor> SelectedItems { get; }

	public SetSelectedItemsInReportTabAction(IReadOnlyList<ITreeDescriptor> selectedItems)
	{
		this.SelectedItems = selectedItems;
	}
}
