namespace PrideZa.BIM.Common
{
	/// <summary>
	/// A weld of the host model given to the joint sorter, with the two items it joins.
	/// </summary>
	public class Weld : Item
	{
		public Weld(object obj, Item first, Item second)
		{
			Object = obj;
			First = first;
			Second = second;
		}

		public object Object { get; }

		public Item First { get; }

		public Item Second { get; }
	}
}
