namespace PrideZa.BimApi
{
	// Exchange-API data interface written from its callers in the BIM links (Tekla, Advance Steel).
	public interface IIdeaCrossSectionByParameters : IIdeaCrossSection
	{
		IIdeaMaterial Material { get; }

		SyneLin.OpenModel.CrossSection.CrossSectionType Type { get; }

		System.Collections.Generic.HashSet<SyneLin.OpenModel.CrossSection.Parameter> Parameters { get; }
	}
}
