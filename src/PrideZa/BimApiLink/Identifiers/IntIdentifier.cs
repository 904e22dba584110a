namespace PrideZa.BimApiLink.Identifiers
{
	using PrideZa.BimApi;

	/// <summary>
	/// Identifier keyed by the host's number of the object.
	/// </summary>
	public class IntIdentifier<T> : ImmutableIdentifier<T>
		where T : IIdeaObject
	{
		public IntIdentifier(int id)
			: base(id)
		{
		}

		public new int Id => (int)base.Id;
	}
}
