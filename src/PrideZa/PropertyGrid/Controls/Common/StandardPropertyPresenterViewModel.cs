using System;
using System.Collections.Generic;
using System.ComponentModel;
using PrideZa.PropertyGrid.Presentation.Properties;

namespace PrideZa.PropertyGrid.Controls.Common
{
	/// <summary>
	/// View model of a grid row showing a property of type T: the grid hands it the state of the
	/// property, the view model writes values back through <see cref="ValueSet"/>.
	/// </summary>
	public abstract class StandardPropertyPresenterViewModel<T> : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>Raised with a value written: the value, whether to announce it even when unchanged, and whether to write it to the objects.</summary>
		public event Action<T, bool, bool> ValueSet;

		/// <summary>The state last shown.</summary>
		public PropertyPresenterState<T> State { get; private set; }

		/// <summary>Whether the property may not be changed.</summary>
		public bool IsReadOnly => this.State?.IsReadOnly ?? false;

		/// <summary>Shows the state of the property.</summary>
		public void ApplyState(PropertyPresenterState<T> state)
		{
			this.OnStateChanged(state);
		}

		protected virtual void OnStateChanged(PropertyPresenterState<T> state)
		{
			this.OnStateChangedInternal(state);
		}

		/// <summary>Takes the state as the one shown; false (nothing taken) for a null state.</summary>
		protected bool OnStateChangedInternal(PropertyPresenterState<T> state)
		{
			if (state == null)
			{
				return false;
			}

			this.State = state;
			this.RaisePropertyChanged(nameof(this.State));
			this.RaisePropertyChanged(nameof(this.IsReadOnly));
			return true;
		}

		protected void SetValue(T value, bool forceAnnounce, bool commitValue)
		{
			this.ValueSet?.Invoke(value, forceAnnounce, commitValue);
		}

		protected void RaisePropertyChanged(string propertyName)
		{
			this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		/// <summary>Sets the field and announces the change; false when the value is the same.</summary>
		protected bool SetProperty<TField>(ref TField field, TField value, [System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
		{
			if (EqualityComparer<TField>.Default.Equals(field, value))
			{
				return false;
			}

			field = value;
			this.RaisePropertyChanged(propertyName);
			return true;
		}
	}
}
