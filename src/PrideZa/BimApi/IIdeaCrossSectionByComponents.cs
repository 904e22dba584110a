namespace PrideZa.BimApi
{
	// Exchange-API data interface written from its callers in the BIM links (Tekla, Advance Steel).
	public interface IIdeaCrossSectionByComponents : IIdeaCrossSection
	{
		System.Collections.Generic.HashSet<IIdeaCrossSectionComponent> Components { get; }
	}
}
