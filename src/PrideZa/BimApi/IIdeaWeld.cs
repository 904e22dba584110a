namespace PrideZa.BimApi
{
	// Exchange-API data interface written from its callers in the BIM links (Tekla, Advance Steel).
	public interface IIdeaWeld : IIdeaPersistentObject
	{
		double Thickness { get; }

		IIdeaMaterial Material { get; }

		IIdeaNode Start { get; }

		IIdeaNode End { get; }

		System.Collections.Generic.IEnumerable<IIdeaObjectConnectable> ConnectedParts { get; }

		SyneLin.OpenModel.Connection.WeldType WeldType { get; }
	}
}
