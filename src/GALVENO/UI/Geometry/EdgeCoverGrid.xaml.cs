/*
 * A Grid whose layout comes from its XAML, loaded by InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace GALVENO.UI.Geometry
{
	public partial class EdgeCoverGrid : Grid
	{
		public EdgeCoverGrid()
		{
			this.InitializeComponent();
		}
	}
}
