using System.Collections.Generic;

namespace PrideZa.SharedSettings.UI.Models
{
	/// <summary>
	/// A (category, section) pair of the settings tree, with the applications (StringApplications
	/// names) and materials (Materials captions) it is shown for.
	/// </summary>
	public class TreeViewItem
	{
		public string Category { get; set; }

		public string Section { get; set; }

		public List<string> Applications { get; set; }

		public List<string> Materials { get; set; }
	}
}
