using System.Collections.Generic;
using System.Collections.ObjectModel;
using PrideZa.SharedSettings.UI.ViewModels;

namespace PrideZa.SharedSettings.UI.Models
{
	/// <summary>
	/// A sub-code (edition or national variant) of a code menu option; Caption is the
	/// StringSubcodes text of its Subcodes member.
	/// </summary>
	public abstract class BaseSubcodeOption
	{
		public string Caption { get; set; }

		/// <summary>StringApplications names.</summary>
		public List<string> Applications { get; set; }

		public ObservableCollection<TreeViewItem> TreeViewItems { get; set; }

		public BaseViewModel ViewModel { get; set; }
	}
}
