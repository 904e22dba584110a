/*
 * Filters wizard items by the search text. Empty text passes every item, text that parses as a
 * GUID matches only the item with that Id, and any other text matches as a case-insensitive
 * substring of the item name.
 */
using System;
using PrideZa.Connections.PresentationLogic.Helpers;
using PrideZa.NotificationBase.Vm;

namespace PrideZa.Connections.PresentationLogic.ViewModels.Wizard
{
	internal class SearchBoxViewModel : BindableBase, ISearchBoxViewModel, IWizardFilter
	{
		private string fullText;

		public string FullText
		{
			get
			{
				return this.fullText;
			}
			set
			{
                base.SetProperty(ref this.fullText, value, "FullText");
			}
		}

		public bool FilterItem(IConnectionDesignItemViewModel itemViewModel)
		{
			if (string.IsNullOrEmpty(this.FullText))
			{
				return true;
			}

			if (Guid.TryParse(FullText, out Guid connectionId))
			{
				return itemViewModel.Id == connectionId;
			}

			// An item whose Name is null yields null here, and null >= 0 is false, so it is
			// filtered out.
			return itemViewModel.ConnectionDesignItem.Name?.IndexOf(FullText, StringComparison.InvariantCultureIgnoreCase) >= 0;
		}
	}
}
