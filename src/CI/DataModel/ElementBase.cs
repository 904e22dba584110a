using System;

namespace CI.DataModel
{
	/// <summary>
	/// Base of the stored elements of a model: an item with an id and a name in its container,
	/// ordered by id.
	/// </summary>
	public abstract class ElementBase : PersistentBase, IModelItem, IComparable
	{
		public Guid ContainerID { get; set; }

		public int Id { get; set; }

		public string Name { get; set; }

		public void NotifyAllChanges()
		{
			OnPropertyChanged(string.Empty);
		}

		/// <summary>Orders by id; an object that is no model item comes first.</summary>
		public int CompareTo(object obj)
		{
			return obj is IModelItem other ? Id.CompareTo(other.Id) : 1;
		}
	}
}
