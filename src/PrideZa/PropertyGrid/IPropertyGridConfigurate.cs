using PrideZa.PropertyGrid.Commands;
using PrideZa.PropertyGrid.DataFeeds;

namespace PrideZa.PropertyGrid
{
	/// <summary>
	/// The set-up side of a property grid: the command handlers and data feeds its controls use.
	/// </summary>
	public interface IPropertyGridConfigurate
	{
		DelegateCommandHandler DelegateCommandHandler { get; }

		/// <summary>Binds the feed key the controls read to the source that supplies its values.</summary>
		void RegisterDataFeed<T>(DataFeed<T> feed, IDataFeed<T> source);
	}
}
