using System;
using System.Collections.Generic;
using System.Reactive.Disposables;

namespace PrideZa.PropertyGrid.DataFeeds
{
	/// <summary>A data feed of a value held here; <see cref="Notify"/> tells the subscribers the value (or its content) changed.</summary>
	public class ValueDataFeed<T> : IDataFeed<T>
	{
		private readonly List<Action<T>> subscribers = new List<Action<T>>();
		private T value;

		public ValueDataFeed(T value)
		{
			this.value = value;
		}

		public T GetValue()
		{
			return this.value;
		}

		public void SetValue(T newValue)
		{
			this.value = newValue;
			this.Notify();
		}

		public void Notify()
		{
			foreach (Action<T> subscriber in this.subscribers.ToArray())
			{
				subscriber(this.value);
			}
		}

		public IDisposable Subscribe(Action<T> onNext)
		{
			this.subscribers.Add(onNext);
			return Disposable.Create(() => this.subscribers.Remove(onNext));
		}
	}
}
