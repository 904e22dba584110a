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

		public override string ToString()
		{
			return Id + ": " + Description;
		}
	}
}
