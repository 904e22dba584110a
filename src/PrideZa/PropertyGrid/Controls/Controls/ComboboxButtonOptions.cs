using System;

namespace PrideZa.PropertyGrid.Controls.Controls
{
	/// <summary>Which buttons a combobox control of the grid shows next to its list.</summary>
	[Flags]
	public enum ComboboxButtonOptions
	{
		None = 0,

		/// <summary>A button that adds a new item to the list.</summary>
		Add = 1,

		/// <summary>A button that edits the selected item.</summary>
		Edit = 2,
	}
}
