using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using SyneLin.Grcs.ViewModel;
using SyneLin.WsBase.Controls;

namespace SyneLin.Grcs
{
	/// <summary>
	/// Grid view for Grcs edge covers.
	/// </summary>
	public class EdgeGridView : DiGridView<GrcsCssEdgeCoverVM>
	{
		/// <summary>
		/// Columns and rows come from the base grid; this type only fixes the row type to edge
		/// covers.
		/// </summary>
		public EdgeGridView()
		{ }
	}
}
