namespace PrideZa.PropertyGrid.Types
{
	/// <summary>One flag offered by a flagged enum row of the grid: the flag and what is shown for it.</summary>
	public class FlaggedEnumPropertyOption<TValue, TDisplayValue>
	{
		public FlaggedEnumPropertyOption(TValue value, TDisplayValue displayValue)
		{
			this.Value = value;
			this.DisplayValue = displayValue;
		}

		public TValue Value { get; }

		public TDisplayValue DisplayValue { get; }
	}
}
