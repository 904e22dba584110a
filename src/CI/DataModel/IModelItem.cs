using System;

namespace CI.DataModel
{
	/// <summary>
	/// An item of a model: identified by its Id within the container it belongs to.
	/// </summary>
	public interface IModelItem
	{
		/// <summary>The container the item belongs to.</summary>
		Guid ContainerID { get; }

		int Id { get; set; }

		string Name { get; set; }

		/// <summary>Marks the item changed.</summary>
		void Modify();

		/// <summary>Raises change notification for every property.</summary>
		void NotifyAllChanges();
	}
}
