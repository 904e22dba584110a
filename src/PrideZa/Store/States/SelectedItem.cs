using System;

namespace PrideZa.Store.States
{
	/// <summary>
	/// The item selected in the connection project: its id, the type of the item and its name.
	/// </summary>
	public class SelectedItem
	{
		/// <summary>No item selected.</summary>
		public static readonly SelectedItem None = new SelectedItem(-1, null);

		public SelectedItem(int id, Type type, string name = "")
		{
			Id = id;
			Type = type;
			Name = name;
		}

		public int Id { get; }

		public Type Type { get; }

		public string Name { get; }
	}
}
