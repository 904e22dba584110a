namespace PrideZa.BimApiLink.Importers
{
	using System;
	using PrideZa.BimApi;
	using PrideZa.BimApiLink.Identifiers;

	/// <summary>
	/// Importer of connected members, made from connected-member identifiers.
	/// </summary>
	public abstract class ImporterConnectedMemberIdentifier<T> : AbstractImporter<T>
		where T : IIdeaConnectedMember
	{
		public override T Create(Identifier<T> identifier)
		{
			return Create(identifier as ConnectedMemberIdentifier<T>
				?? throw new ArgumentException("Parameter must be of type ConnectedMemberIdentifier.", nameof(identifier)));
		}

		public abstract T Create(ConnectedMemberIdentifier<T> id);
	}
}
