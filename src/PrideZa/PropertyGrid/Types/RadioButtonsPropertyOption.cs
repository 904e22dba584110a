namespace PrideZa.PropertyGrid.Types
{
	/// <summary>One option of a radio buttons row of the grid: the value and what is shown for it.</summary>
	public class RadioButtonsPropertyOption<TValue, TDisplayValue>
	{
		public RadioButtonsPropertyOption(TValue value, TDisplayValue displayValue)
		{
			this.Value = value;
			this.DisplayValue = displayValue;
		}

		public TValue Value { get; }

		public TDisplayValue DisplayValue { get; }
	}
}
