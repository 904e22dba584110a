namespace PrideZa.BimApiLink.Importers
{
	using System;
	using PrideZa.BimApi;
	using PrideZa.BimApiLink.Identifiers;

	/// <summary>
	/// Base of the importers of a link: makes objects of type <typeparamref name="T"/> and looks up
	/// the objects they refer to through the current import session.
	/// </summary>
	public abstract class AbstractImporter<T> : IImporter<T>
		where T : IIdeaObject
	{
		public abstract T Create(Identifier<T> identifier);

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

		protected TObject GetMaybe<TObject>(Identifier<TObject> identifier)
			where TObject : IIdeaObject
		{
			return Session.GetMaybe(identifier);
		}

		protected TObject GetMaybe<TObject>(string id)
			where TObject : IIdeaObject
		{
			return GetMaybe(new StringIdentifier<TObject>(id));
		}
	}
}
