namespace PrideZa.TeklaStructuresPlugin.BimApi
{
	using System.Collections.Generic;

	internal partial class ConnectionPoint
	{
		/// <summary>
		/// Adds the item unless the list holds it already.
		/// </summary>
		public static void AddIfNotExists<T>(IList<T> list, T item)
		{
			if (!list.Contains(item))
			{
				list.Add(item);
			}
		}
	}
}
