namespace PrideZa.BimApi
{
	// Exchange-API data interface written from its callers in the BIM links (Zennefen).
	public interface IIdeaSpan : IIdeaObject
	{
		IIdeaCrossSection StartCrossSection { get; }
		IIdeaCrossSection EndCrossSection { get; }
	}
}
