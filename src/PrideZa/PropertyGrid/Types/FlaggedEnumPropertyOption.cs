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

		/// <summary>Options are equal by value and shown text, so an option built anew matches the one offered.</summary>
		public override bool Equals(object obj)
		{
			return obj is FlaggedEnumPropertyOption<TValue, TDisplayValue> other
				&& System.Collections.Generic.EqualityComparer<TValue>.Default.Equals(this.Value, other.Value)
				&& System.Collections.Generic.EqualityComparer<TDisplayValue>.Default.Equals(this.DisplayValue, other.DisplayValue);
		}

		public override int GetHashCode()
		{
			return System.Collections.Generic.EqualityComparer<TValue>.Default.GetHashCode(this.Value);
		}
	}
}
