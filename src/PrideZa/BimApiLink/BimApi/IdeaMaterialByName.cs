namespace PrideZa.BimApiLink.BimApi
{
	using System.Collections.Generic;
	using PrideZa.BimApi;
	using PrideZa.BimApiLink.Identifiers;
	using SyneLin.OpenModel.Loading;

	/// <summary>Material taken from the library by its name.</summary>
	public class IdeaMaterialByName : IdeaObject<IIdeaMaterialByName>, IIdeaMaterialByName
	{
		public IdeaMaterialByName(Identifier<IIdeaMaterialByName> identifier)
			: base(identifier)
		{
		}

		public IdeaMaterialByName(string id)
			: base(id)
		{
		}

		public IdeaMaterialByName(int id)
			: base(id)
		{
		}

		public MaterialType MaterialType { get; set; }
	}
}
