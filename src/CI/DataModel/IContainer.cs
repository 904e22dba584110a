using System.Collections.Generic;

namespace CI.DataModel
{
	/// <summary>
	/// The items of one type in a model, keyed by their Id.
	/// </summary>
	public interface IContainer<T> : IEnumerable<T>
	{
		int Count { get; }

		/// <summary>The item of that id.</summary>
		T this[int id] { get; }

		/// <summary>The items keyed by their id.</summary>
		IReadOnlyDictionary<int, T> Items { get; }

		/// <summary>The items keyed by their id (the same as <see cref="Items"/>).</summary>
		IReadOnlyDictionary<int, T> GetElements();

		bool TryGetValue(int id, out T item);

		void Add(T item, int id);

		/// <summary>Adds the item under the given id, also when that id is above the ids in use.</summary>
		void AddWithId(T item, int id);

		/// <summary>Replaces the item of that id, or adds it when there is none.</summary>
		void SmartReplace(T item, int id);

		/// <summary>Stores the changed item under its id.</summary>
		void Update(T item);

		bool Remove(int id);

		bool RemoveById(int id);

		void Clear();
	}
}
