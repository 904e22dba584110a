namespace PrideZa.BimApiLink.BimApi
{
	using System.Collections.Generic;
	using PrideZa.BimApi;
	using PrideZa.BimApiLink.Identifiers;
	using SyneLin.OpenModel.Loading;

	/// <summary>Cross-section taken from the library by its name.</summary>
	public class IdeaCrossSectionByName : IdeaObject<IIdeaCrossSectionByName>, IIdeaCrossSectionByName
	{
		public IdeaCrossSectionByName(Identifier<IIdeaCrossSectionByName> identifier)
			: base(identifier)
		{
		}

		public IdeaCrossSectionByName(string id)
			: base(id)
		{
		}

		public IdeaCrossSectionByName(int id)
			: base(id)
		{
		}

		public virtual IIdeaMaterial Material { get; set; }

		public double Rotation { get; set; }

		public bool IsInPrincipal { get; set; }
	}
}
