using CI.DataModel;

namespace GALVENO.Results
{
	/// <summary>
	/// Receives the results a reader reads, by the selected model item.
	/// </summary>
	public interface IResultsStorage
	{
		void AddItemResults(IModelItem item, ItemResults results);
	}
}
