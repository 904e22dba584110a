namespace PrideZa.BimApi
{
	// Exchange-API data interface written from its callers in the BIM links (Tekla, Advance Steel).
	public interface IIdeaCrossSection : IIdeaObject
	{
		double Rotation { get; }

		bool IsInPrincipal { get; }
	}
}
