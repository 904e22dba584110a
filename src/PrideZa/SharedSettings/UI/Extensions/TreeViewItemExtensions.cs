using System.Collections.Generic;
using System.Collections.ObjectModel;
using PrideZa.SharedSettings.UI.Models;

namespace PrideZa.SharedSettings.UI.Extensions
{
	public static class TreeViewItemExtensions
	{
		/// <summary>
		/// Adds the (category, section) pair, shown for every application and material, and
		/// returns the same collection so calls chain.
		/// </summary>
		public static ObservableCollection<TreeViewItem> AddTreeViewItem(this ObservableCollection<TreeViewItem> items, string category, string section)
		{
			items.Add(new TreeViewItem
			{
				Category = category,
				Section = section,
				Applications = new List<string> { StringApplications.Connection, StringApplications.Member, StringApplications.Detail, StringApplications.Checkbot, StringApplications.RCS },
				Materials = new List<string> { Models.Materials.All }
			});
			return items;
		}
	}
}
