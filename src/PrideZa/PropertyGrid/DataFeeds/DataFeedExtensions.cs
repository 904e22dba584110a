using System;

namespace PrideZa.PropertyGrid.DataFeeds
{
	/// <summary>Data feeds made from others.</summary>
	public static class DataFeedExtensions
	{
		/// <summary>The feed of the values of <paramref name="source"/> mapped by <paramref name="selector"/>.</summary>
		public static IDataFeed<TResult> Select<T, TResult>(this IDataFeed<T> source, Func<T, TResult> selector)
		{
			return new SelectDataFeed<T, TResult>(source, selector);
		}

		/// <summary>
		/// Calls <paramref name="onNext"/> with the value each time it changes; an exception raised
		/// while a value is delivered goes to <paramref name="onError"/>. Disposing the result stops it.
		/// </summary>
		public static IDisposable Subscribe<T>(this IDataFeed<T> source, Action<T> onNext, Action<Exception> onError)
		{
			return source.Subscribe(v =>
			{
				try
				{
					onNext(v);
				}
				catch (Exception ex)
				{
					onError(ex);
				}
			});
		}

		private sealed class SelectDataFeed<T, TResult> : IDataFeed<TResult>
		{
			private readonly IDataFeed<T> source;
			private readonly Func<T, TResult> selector;

			public SelectDataFeed(IDataFeed<T> source, Func<T, TResult> selector)
			{
				this.source = source;
				this.selector = selector;
			}

			public TResult GetValue()
			{
				return this.selector(this.source.GetValue());
			}

			public IDisposable Subscribe(Action<TResult> onNext)
			{
				return this.source.Subscribe(v => onNext(this.selector(v)));
			}
		}
	}
}
