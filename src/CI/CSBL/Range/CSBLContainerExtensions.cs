using CI.DataModel;

namespace CI.CSBL.Range
{
	/// <summary>Reads and writes the items of a model container by their id.</summary>
	public static class CSBLContainerExtensions
	{
		/// <summary>Puts the item in the container under the id, in place of the item stored there.</summary>
		public static void UpdateModelContainerFromCSBL<T>(this IContainer<T> container, T item, int id)
		{
			container.SmartReplace(item, id);
		}

		/// <summary>The item stored under the id, when the container holds one.</summary>
		public static bool GetModelContainerFromCSBL<T>(this IContainer<T> container, int id, out T item)
		{
			return container.TryGetValue(id, out item);
		}
	}
}
