using System.Collections.Generic;
using System.Linq;

namespace PrideZa.PropertyGrid.Types
{
	/// <summary>The value of a combobox row of the grid: the selected option and the options offered.</summary>
	public class ComboboxPropertyValue<TValue, TDisplayValue>
	{
		public ComboboxPropertyValue(ComboboxPropertyOption<TValue, TDisplayValue> selectedOption, IEnumerable<ComboboxPropertyOption<TValue, TDisplayValue>> options)
		{
			this.SelectedOption = selectedOption;
			this.Options = options.ToList();
		}

		public ComboboxPropertyOption<TValue, TDisplayValue> SelectedOption { get; }

		public IReadOnlyList<ComboboxPropertyOption<TValue, TDisplayValue>> Options { get; }
	}
}
