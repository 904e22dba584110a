using System;
using System.Collections.Generic;
using System.Windows.Controls;
using PrideZa.PropertyGrid.Commands;
using PrideZa.PropertyGrid.DataFeeds;
using PrideZa.PropertyGrid.Presentation.Properties;

namespace PrideZa.PropertyGrid.Controls
{
	/// <summary>
	/// A control of a grid row showing a property of type T: the grid hands it the state of the
	/// property, the control writes values back through <see cref="ValueSet"/> and invokes the
	/// grid's commands.
	/// </summary>
	public abstract class StandardPGControl<T> : UserControl
	{
		/// <summary>The state last shown.</summary>
		public PropertyPresenterState<T> State { get; private set; }

		/// <summary>The handlers of the commands of the grid the control is in.</summary>
		public DelegateCommandHandler CommandHandler { get; set; }

		/// <summary>The data feeds of the grid the control is in, by key.</summary>
		public IReadOnlyDictionary<string, object> DataFeeds { get; set; }

		/// <summary>Whether the property may not be changed.</summary>
		public bool IsReadOnly => this.State?.IsReadOnly ?? false;

		/// <summary>Raised with a value the control writes: the value, whether to announce it even when unchanged, and whether to write it to the objects.</summary>
		public event Action<T, bool, bool> ValueSet;

		/// <summary>Shows the state of the property.</summary>
		public void ApplyState(PropertyPresenterState<T> state)
		{
			if (this.State == null)
			{
				this.OnStateInitialized(state);
			}
			else
			{
				this.OnStateChanged(state);
			}
		}

		/// <summary>Shows the first state of the property.</summary>
		protected virtual void OnStateInitialized(PropertyPresenterState<T> state)
		{
			this.OnStateChanged(state);
		}

		protected virtual void OnStateChanged(PropertyPresenterState<T> state)
		{
			this.State = state;
		}

		/// <summary>The data feed registered to the grid under the key.</summary>
		protected IDataFeed<TFeed> GetDataFeed<TFeed>(DataFeed<TFeed> key)
		{
			return (IDataFeed<TFeed>)this.DataFeeds[key.Key];
		}

		protected void SetValue(T value, bool forceAnnounce, bool commitValue)
		{
			this.ValueSet?.Invoke(value, forceAnnounce, commitValue);
		}

		protected void InvokeCommand<TInput>(Command<TInput> command, TInput input)
		{
			this.CommandHandler?.Invoke(command, input);
		}

		protected void InvokeCommand<TInput, TOutput>(Command<TInput, TOutput> command, TInput input, Action<TOutput> onResult)
		{
			this.CommandHandler?.Invoke(command, input, onResult);
		}
	}
}
