namespace PrideZa.BimApiLink.BimApi
{
	using System;
	using PrideZa.BimApi;
	using PrideZa.BimApiLink.Identifiers;
	using PrideZa.BimApiLink.Importers;

	/// <summary>
	/// Base of the exchange objects a link makes: it keeps the identifier the object was made for
	/// and resolves the objects it refers to through the current import session.
	/// </summary>
	public abstract class IdeaObject<T> : IIdeaObject
		where T : IIdeaObject
	{
		protected IdeaObject(Identifier<T> identifier)
		{
			Identifier = identifier ?? throw new ArgumentNullException(nameof(identifier));
		}

		protected IdeaObject(string id)
			: this(new StringIdentifier<T>(id))
		{
		}

		protected IdeaObject(int id)
			: this(new IntIdentifier<T>(id))
		{
		}

		public Identifier<T> Identifier { get; }

		public virtual string Name { get; set; }

		public virtual Guid Guid { get; set; } = Guid.NewGuid();

		protected static IBimApiImporter Session =>
			BimApiImporter.Current ?? throw new InvalidOperationException("No import session is entered.");

		protected TObject Get<TObject>(Identifier<TObject> identifier)
			where TObject : IIdeaObject
		{
			return Session.Get(identifier);
		}

		protected TObject Get<TObject>(string id)
			where TObject : IIdeaObject
		{
			return Get(new StringIdentifier<TObject>(id));
		}

		protected TObject Get<TObject>(int id)
			where TObject : IIdeaObject
		{
			return Get(new IntIdentifier<TObject>(id));
		}

		protected TObject GetMaybe<TObject>(Identifier<TObject> identifier)
			where TObject : IIdeaObject
		{
			return Session.GetMaybe(identifier);
		}

		public override string ToString()
		{
			return $"{GetType().Name} {Identifier.GetStringId()} {Name}";
		}
	}
}
