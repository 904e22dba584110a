using System.Collections.Generic;
using System.Collections.ObjectModel;
using PrideZa.SharedSettings.UI.ViewModels;

namespace PrideZa.SharedSettings.UI.Models
{
	/// <summary>
	/// One design code of the settings menu: its material, the applications that use it, its
	/// settings sections, its sub-codes and the page that edits its settings.
	/// </summary>
	public abstract class BaseCodeMenuOption
	{
		public Codes Code { get; set; }

		/// <summary>One of the Materials captions.</summary>
		public string Material { get; set; }

		/// <summary>StringApplications names.</summary>
		public List<string> Applications { get; set; }

		public ObservableCollection<TreeViewItem> TreeViewItems { get; set; }

		public List<BaseSubcodeOption> Subcodes { get; set; }

		public BaseViewModel ViewModel { get; set; }
	}
}
