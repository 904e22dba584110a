namespace PrideZa.BimApiLink.BimApi
{
	using System.Collections.Generic;
	using PrideZa.BimApi;
	using PrideZa.BimApiLink.Identifiers;

	/// <summary>Cross-section made of components, each a region of one material.</summary>
	public class IdeaCrossSectionByComponents : IdeaObject<IIdeaCrossSectionByComponents>, IIdeaCrossSectionByComponents
	{
		public IdeaCrossSectionByComponents(Identifier<IIdeaCrossSectionByComponents> identifier)
			: base(identifier)
		{
		}

		public IdeaCrossSectionByComponents(string id)
			: base(id)
		{
		}

		public HashSet<IIdeaCrossSectionComponent> Components { get; set; } = new HashSet<IIdeaCrossSectionComponent>();

		public double Rotation { get; set; }

		public bool IsInPrincipal { get; set; }
	}
}
