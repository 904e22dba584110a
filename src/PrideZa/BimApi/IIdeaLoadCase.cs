namespace PrideZa.BimApi
{
	// Exchange-API data interface written from its callers in the BIM links (MIDAS Civil NX).
	public interface IIdeaLoadCase : IIdeaObject
	{
		SyneLin.OpenModel.Loading.LoadCaseType LoadType { get; }
		SyneLin.OpenModel.Loading.LoadCaseSubType Type { get; }
		SyneLin.OpenModel.Loading.VariableType Variable { get; }
		IIdeaLoadGroup LoadGroup { get; }
	}
}
