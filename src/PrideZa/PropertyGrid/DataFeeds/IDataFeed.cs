using System;

namespace PrideZa.PropertyGrid.DataFeeds
{
	/// <summary>A value the controls of a grid show and follow: its current value and its changes.</summary>
	public interface IDataFeed<T>
	{
		T GetValue();

		/// <summary>Calls <paramref name="onNext"/> with the value each time it changes; disposing the result stops it.</summary>
		IDisposable Subscribe(Action<T> onNext);
	}
}
