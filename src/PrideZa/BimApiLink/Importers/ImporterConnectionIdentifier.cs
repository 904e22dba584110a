namespace PrideZa.BimApiLink.Importers
{
	using System;
	using PrideZa.BimApi;
	using PrideZa.BimApiLink.Identifiers;

	/// <summary>
	/// Importer of connection points, made from connection identifiers.
	/// </summary>
	public abstract class ImporterConnectionIdentifier<T> : AbstractImporter<T>
		where T : IIdeaConnectionPoint
	{
		public override T Create(Identifier<T> identifier)
		{
			return Create(identifier as ConnectionIdentifier<T>
				?? throw new ArgumentException("Parameter must be of type ConnectionIdentifier.", nameof(identifier)));
		}

		public abstract T Create(ConnectionIdentifier<T> id);
	}
}
