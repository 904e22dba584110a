using System.Collections.Generic;
using PrideZa.SupportCenterConnector;

namespace GALVENO.UI.Common.Controls.Tooltip
{
	/// <summary>Text of a tooltip and the support centre topics its help link opens.</summary>
	public class IdeaToolTipPack
	{
		public string Description { get; set; }

		public IEnumerable<SupportCenterTag> Tags { get; set; }
	}
}
