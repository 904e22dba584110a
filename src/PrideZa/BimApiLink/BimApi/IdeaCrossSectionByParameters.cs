namespace PrideZa.BimApiLink.BimApi
{
	using System.Collections.Generic;
	using PrideZa.BimApi;
	using PrideZa.BimApiLink.Identifiers;
	using SyneLin.OpenModel.Loading;

	/// <summary>Cross-section given by its shape type and parameters.</summary>
	public class IdeaCrossSectionByParameters : IdeaObject<IIdeaCrossSectionByParameters>, IIdeaCrossSectionByParameters
	{
		public IdeaCrossSectionByParameters(Identifier<IIdeaCrossSectionByParameters> identifier)
			: base(identifier)
		{
		}

		public IdeaCrossSectionByParameters(string id)
			: base(id)
		{
		}

		public IdeaCrossSectionByParameters(int id)
			: base(id)
		{
		}

		public virtual IIdeaMaterial Material { get; set; }

		public SyneLin.OpenModel.CrossSection.CrossSectionType Type { get; set; }

		public HashSet<SyneLin.OpenModel.CrossSection.Parameter> Parameters { get; set; } = new HashSet<SyneLin.OpenModel.CrossSection.Parameter>();

		public double Rotation { get; set; }

		public bool IsInPrincipal { get; set; }
	}
}
