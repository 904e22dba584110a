namespace PrideZa.PropertyGrid.Types
{
	/// <summary>One option of a combobox row of the grid: the value and the text shown for it.</summary>
	public class ComboboxPropertyOption<TValue, TDisplayValue>
	{
		public ComboboxPropertyOption(TValue value, TDisplayValue displayValue)
		{
			this.Value = value;
			this.DisplayValue = displayValue;
		}

		public TValue Value { get; }

		public TDisplayValue DisplayValue { get; }
	}
}
