namespace PrideZa.BimApi
{
	// Exchange-API data interface written from its callers in the BIM links (MIDAS Civil NX).
	public interface IIdeaLoadGroup : IIdeaObject
	{
		SyneLin.OpenModel.Loading.Relation Relation { get; }
		SyneLin.OpenModel.Loading.LoadGroupType GroupType { get; }
		double GammaQ { get; }
		double Dzeta { get; }
		double GammaGInf { get; }
		double GammaGSup { get; }
		double Psi0 { get; }
		double Psi1 { get; }
		double Psi2 { get; }
	}
}
