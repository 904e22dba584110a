namespace CI.DataModel
{
	/// <summary>Operations on a container of model items.</summary>
	public static class IContainerExtensions
	{
		/// <summary>Stores <paramref name="item"/> in place of the item of id <paramref name="id"/>; false, storing nothing, when the container holds no item of that id.</summary>
		public static bool Update<T>(this IContainer<T> container, T item, int id)
		{
			if (!container.TryGetValue(id, out _))
			{
				return false;
			}

			container.SmartReplace(item, id);
			return true;
		}
	}
}
