namespace PrideZa.SMemberStore.Tools
{
	/// <summary>
	/// One change of the model logged by an action or a reducer: the id of the item changed, the
	/// item, its type or the value it took, and a text saying what changed.
	/// </summary>
	public class ObjectDiff
	{
		public ObjectDiff(int id, object value, string description)
		{
			Id = id;
			Value = value;
			Description = description;
		}

		public int Id { get; }

		public object Value { get; }

		public string Description { get; }

		/// <summary>
		/// The change of an item that was modified as a whole: its id, its name, and the round of
		/// changes it was logged in.
		/// </summary>
		public static ObjectDiff AddModified(int id, string name, int roundNumber)
		{
			return new ObjectDiff(id, name, "Modified (" + roundNumber + "): " + name);
		}

		/// <summary>The change of an item of the given type: its id, its type and how it changed.</summary>
		public static ObjectDiff Create(int id, System.Type type, PropertyChangeType changeType)
		{
			return new ObjectDiff(id, type, changeType + ": " + type?.Name);
		}

		public override string ToString()
		{
			return Id + ": " + Description;
		}
	}
}
