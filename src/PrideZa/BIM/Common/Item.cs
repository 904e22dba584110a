namespace PrideZa.BIM.Common
{
	/// <summary>
	/// An object of the host model handed to the joint sorter (member, plate, weld, fastener grid).
	/// </summary>
	public interface Item
	{
		/// <summary>
		/// The host model object the item was read from.
		/// </summary>
		object Object { get; }
	}
}
