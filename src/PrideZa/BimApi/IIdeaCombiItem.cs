namespace PrideZa.BimApi
{
	// Exchange-API data interface written from its callers in the BIM links (MIDAS Civil NX).
	public interface IIdeaCombiItem : IIdeaObject
	{
		IIdeaLoadCase LoadCase { get; }
		double Coeff { get; }
	}
}
