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

		/// <summary>Options are equal by value and shown text, so an option built anew matches the one offered.</summary>
		public override bool Equals(object obj)
		{
			return obj is ComboboxPropertyOption<TValue, TDisplayValue> other
				&& System.Collections.Generic.EqualityComparer<TValue>.Default.Equals(this.Value, other.Value)
				&& System.Collections.Generic.EqualityComparer<TDisplayValue>.Default.Equals(this.DisplayValue, other.DisplayValue);
		}

		public override int GetHashCode()
		{
			return System.Collections.Generic.EqualityComparer<TValue>.Default.GetHashCode(this.Value);
		}
	}
}
