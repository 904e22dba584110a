using System.Collections.Generic;
using System.Linq;
using PrideZa.PropertyGrid.Controls.Common;
using PrideZa.PropertyGrid.Presentation.Properties;
using PrideZa.PropertyGrid.Types;

namespace PrideZa.PropertyGrid.Controls.Controls.ViewModels
{
	/// <summary>
	/// View model of the combobox inside a grid control: the options offered and the one selected.
	/// Selecting another option writes the value back through <see cref="StandardPropertyPresenterViewModel{T}.ValueSet"/>.
	/// </summary>
	/// <typeparam name="TValue">Type of the values offered.</typeparam>
	/// <typeparam name="TDisplayValue">Type of the text shown for a value.</typeparam>
	public class ComboboxInnerViewModel<TValue, TDisplayValue> : StandardPropertyPresenterViewModel<ComboboxPropertyValue<TValue, TDisplayValue>>
	{
		private IReadOnlyList<ComboboxPropertyOption<TValue, TDisplayValue>> options;

		private ComboboxPropertyOption<TValue, TDisplayValue> selectedOption;

		/// <summary>The options offered.</summary>
		public IReadOnlyList<ComboboxPropertyOption<TValue, TDisplayValue>> Options
		{
			get => options;

			private set
			{
				// Equal options are not replaced, so the view keeps its list on an unchanged state.
				if (value != null && options != null && options.SequenceEqual(value))
				{
					return;
				}

				options = value;
				RaisePropertyChanged(nameof(Options));
			}
		}

		/// <summary>The option selected; null when the value shown is none of the options.</summary>
		public ComboboxPropertyOption<TValue, TDisplayValue> SelectedOption
		{
			get => selectedOption;

			set
			{
				if (!SetProperty(ref selectedOption, value))
				{
					return;
				}

				// Only a change made here is written back; a state shown is not.
				SetValue(new ComboboxPropertyValue<TValue, TDisplayValue>(selectedOption, options ?? new List<ComboboxPropertyOption<TValue, TDisplayValue>>()), true, true);
			}
		}

		/// <inheritdoc/>
		protected override void OnStateChanged(PropertyPresenterState<ComboboxPropertyValue<TValue, TDisplayValue>> state)
		{
			if (!OnStateChangedInternal(state))
			{
				return;
			}

			ComboboxPropertyValue<TValue, TDisplayValue> value = state.PropertyValue.SingleValue;
			Options = value?.Options;

			// Objects that differ in the value show no selection.
			selectedOption = state.PropertyValue.IsMixedValues ? null : value?.SelectedOption;
			RaisePropertyChanged(nameof(SelectedOption));
		}
	}
}
