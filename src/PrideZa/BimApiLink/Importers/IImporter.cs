namespace PrideZa.BimApiLink.Importers
{
	using PrideZa.BimApi;
	using PrideZa.BimApiLink.Identifiers;

	/// <summary>
	/// Makes the exchange object of type <typeparamref name="T"/> that an identifier stands for.
	/// </summary>
	public interface IImporter<T>
		where T : IIdeaObject
	{
		T Create(Identifier<T> identifier);
	}
}
