namespace PrideZa.BimApi
{
	// Exchange-API data interface written from its callers in the BIM links (MIDAS Civil NX).
	public interface IIdeaCombiInput : IIdeaObject
	{
		SyneLin.OpenModel.Loading.TypeOfCombiEC TypeCombiEC { get; }
		SyneLin.OpenModel.Loading.TypeCalculationCombiEC TypeCalculationCombi { get; }
		System.Collections.Generic.List<IIdeaCombiItem> CombiItems { get; }
	}
}
