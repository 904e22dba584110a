using PrideZa.PropertyGrid.Types;

namespace PrideZa.PropertyGrid.Controls
{
	/// <summary>A control of a grid row that offers the options of a combobox property.</summary>
	public abstract class PGComboboxControl<TValue, TDisplayValue> : PGControl<ComboboxPropertyValue<TValue, TDisplayValue>>
	{
	}
}
