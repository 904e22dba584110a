namespace PrideZa.BimApiLink.Importers
{
	using PrideZa.BimApi;
	using PrideZa.BimApiLink.Identifiers;

	/// <summary>
	/// Importer of objects that the host names by a string id.
	/// </summary>
	public abstract class StringIdentifierImporter<T> : AbstractImporter<T>
		where T : IIdeaObject
	{
		public override T Create(Identifier<T> identifier)
		{
			return Create(identifier.GetStringId());
		}

		public abstract T Create(string id);
	}
}
