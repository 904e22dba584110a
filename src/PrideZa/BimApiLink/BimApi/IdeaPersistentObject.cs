namespace PrideZa.BimApiLink.BimApi
{
	using PrideZa.BimApi;
	using PrideZa.BimApiLink.Identifiers;

	/// <summary>
	/// Exchange object that is found again on a later import; its identifier is its token.
	/// </summary>
	public abstract class IdeaPersistentObject<T> : IdeaObject<T>, IIdeaPersistentObject
		where T : IIdeaPersistentObject
	{
		protected IdeaPersistentObject(Identifier<T> identifier)
			: base(identifier)
		{
		}

		protected IdeaPersistentObject(string id)
			: base(id)
		{
		}

		protected IdeaPersistentObject(int id)
			: base(id)
		{
		}

		public IIdeaPersistenceToken Token => Identifier;
	}
}
