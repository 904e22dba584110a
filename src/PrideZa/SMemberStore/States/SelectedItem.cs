using System;

namespace PrideZa.SMemberStore.States
{
	/// <summary>
	/// The item selected in the member design: its id, its kind and the id of the item it belongs
	/// to (-1 for none).
	/// </summary>
	public class SelectedItem : ICloneable
	{
		public SelectedItem(int id, SelectedItemType type, int parentId)
		{
			Id = id;
			Type = type;
			ParentId = parentId;
		}

		public int Id { get; }

		public SelectedItemType Type { get; }

		public int ParentId { get; }

		public object Clone()
		{
			return new SelectedItem(Id, Type, ParentId);
		}
	}
}
