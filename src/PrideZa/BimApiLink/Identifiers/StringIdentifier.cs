namespace PrideZa.BimApiLink.Identifiers
{
	using PrideZa.BimApi;

	/// <summary>
	/// Identifier keyed by the host's string id of the object.
	/// </summary>
	public class StringIdentifier<T> : ImmutableIdentifier<T>
		where T : IIdeaObject
	{
		public StringIdentifier(string id)
			: base(id)
		{
		}

		public new string Id => (string)base.Id;

		public override string GetStringId()
		{
			return Id;
		}
	}
}
