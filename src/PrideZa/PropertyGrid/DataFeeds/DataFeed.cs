namespace PrideZa.PropertyGrid.DataFeeds
{
	/// <summary>The key a data feed of values of type T is registered to a grid and asked for by its controls under.</summary>
	public class DataFeed<T>
	{
		public DataFeed(string key)
		{
			this.Key = key;
		}

		public string Key { get; }

		public override string ToString()
		{
			return this.Key;
		}
	}
}
