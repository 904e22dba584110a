using System.Windows.Controls;

namespace PrideZa.PropertyGrid.Presentation.Controls
{
	/// <summary>
	/// A view shown in a row of the grid; its content is laid out in the view's markup.
	/// </summary>
	public class PGContainerItem : UserControl
	{
	}
}
