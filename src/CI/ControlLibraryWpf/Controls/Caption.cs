using System.Windows.Controls;

namespace CI.ControlLibraryWpf.Controls
{
	/// <summary>
	/// The heading bar of a panel, showing its content as the title.
	/// </summary>
	public class Caption : ContentControl
	{
	}
}
