using System.Collections.Generic;
using System.Linq;

namespace PrideZa.PropertyGrid.Types
{
	/// <summary>The value of a radio buttons row of the grid: the selected option and the options offered.</summary>
	public class RadioButtonsPropertyValue<TValue, TDisplayValue>
	{
		public RadioButtonsPropertyValue(RadioButtonsPropertyOption<TValue, TDisplayValue> selectedOption, IEnumerable<RadioButtonsPropertyOption<TValue, TDisplayValue>> options)
		{
			this.SelectedOption = selectedOption;
			this.Options = options.ToList();
		}

		public RadioButtonsPropertyOption<TValue, TDisplayValue> SelectedOption { get; }

		public IReadOnlyList<RadioButtonsPropertyOption<TValue, TDisplayValue>> Options { get; }
	}
}
