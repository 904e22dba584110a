using System.Collections.Generic;
using PrideZa.CssData.Shapes;

namespace PrideZa.LibItemsInProjectEditor.Controls
{
	/// <summary>The value of the edit button of a general steel section: its shape and the material ids of its slots.</summary>
	public class EditButtonPropertyValue
	{
		public ShapeSteelGcss Shape { get; set; }

		public IReadOnlyList<int> Materials { get; set; }
	}
}
