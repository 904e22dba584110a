namespace PrideZa.LinkTools
{
	using System.Collections.Generic;

	/// <summary>
	/// Numbers the objects of a host model for the open model: each key gets the next free ID once
	/// and keeps it, so the same object always ends up with the same ID.
	/// </summary>
	public class ConversionIdTable
	{
		private readonly Dictionary<object, int> ids = new Dictionary<object, int>();
		private int lastId;

		/// <summary>Returns the ID of the object, giving it a new one when it has none yet.</summary>
		public int GetNewIdForAdd(ContextIdObjects key)
		{
			return this.GetOrAdd(key);
		}

		/// <summary>Returns the ID of the object named by the key, giving it a new one when it has none yet.</summary>
		public int AddConversion(string key)
		{
			return this.GetOrAdd(key);
		}

		private int GetOrAdd(object key)
		{
			if (!this.ids.TryGetValue(key, out int id))
			{
				id = ++this.lastId;
				this.ids.Add(key, id);
			}

			return id;
		}
	}
}
