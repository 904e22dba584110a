namespace PrideZa.BimApiLink.Importers
{
	using PrideZa.BimApi;
	using PrideZa.BimApiLink.Identifiers;

	/// <summary>
	/// Resolves identifiers to exchange objects through the importers registered for each type.
	/// </summary>
	public interface IBimApiImporter
	{
		T Get<T>(Identifier<T> identifier)
			where T : IIdeaObject;

		T GetMaybe<T>(Identifier<T> identifier)
			where T : IIdeaObject;
	}
}
