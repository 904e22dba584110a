/*
 * Edits a flags-enum property by holding the list of selectable options and the currently selected
 * flags. Incoming presenter state replaces both through OnStateChanged. A new SelectedFlags value
 * set through the property is wrapped with the current options and passed to SetValue. Both
 * OnStateChanged and the SelectedFlags setter stop early when their base call reports false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PrideZa.PropertyGrid.Controls.Common;
using PrideZa.PropertyGrid.Presentation.Properties;
using PrideZa.PropertyGrid.Toolkit.Mvvm;
using PrideZa.PropertyGrid.Types;

namespace PrideZa.PropertyGrid.Controls.Controls.ViewModels
{
    /// <summary>
    /// ViewModel for the flagged enum control.
    /// </summary>
    /// <typeparam name="TValueType">
    /// Enum type.
    /// </typeparam>
    /// <typeparam name="TDisplayValue">
    /// Display value type.
    /// </typeparam>
    public class FlaggedEnumControlViewModel<TValueType, TDisplayValue> : StandardPropertyPresenterViewModel<FlaggedEnumPropertyValue<TValueType, TDisplayValue>>
        where TValueType : Enum
    {
        private IReadOnlyList<FlaggedEnumPropertyOption<TValueType, TDisplayValue>>? options;
        private TValueType selectedFlags;

        /// <summary>
        /// Gets flag values.
        /// </summary>
        public IReadOnlyList<FlaggedEnumPropertyOption<TValueType, TDisplayValue>>? Options
        {
            get => options;

            private set
            {
                // Skips the assignment and notification when the new list matches the current one
                // element by element, so an equal list [A, B] raises nothing. A null new or
                // current list always assigns and raises.
                if (value != null && options != null && options.SequenceEqual(value))
                {
                    return;
                }

                options = value;
                RaisePropertyChanged(nameof(Options));
            }
        }

        /// <summary>
        /// Gets or sets selected flags value.
        /// </summary>
        public TValueType SelectedFlags
        {
            get => selectedFlags;

            set
            {
                if (!SetProperty(ref selectedFlags, value))
                {
                    return;
                }

                // Packs the new flags together with the current options, which may be null.
                SetValue(new FlaggedEnumPropertyValue<TValueType, TDisplayValue>(selectedFlags, options), true, true);
            }
        }

        /// <inheritdoc/>
        protected override void OnStateChanged(PropertyPresenterState<FlaggedEnumPropertyValue<TValueType, TDisplayValue>> state)
        {
            if (!OnStateChangedInternal(state))
            {
                return;
            }

            Options = state.PropertyValue.SingleValue.Options;
            // Assigns the field directly, not through SelectedFlags, so the incoming state is not
            // sent back through SetValue. The notification is raised manually below.
            selectedFlags = state.PropertyValue.SingleValue.SelectedFlags;

            RaisePropertyChanged(nameof(SelectedFlags));
        }
    }
}
