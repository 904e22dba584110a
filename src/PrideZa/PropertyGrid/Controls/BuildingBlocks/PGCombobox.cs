using System.Windows.Controls;

namespace PrideZa.PropertyGrid.Controls.BuildingBlocks
{
	/// <summary>The combobox that grid rows and setting pages show their options in.</summary>
	public class PGCombobox : ComboBox
	{
	}
}
