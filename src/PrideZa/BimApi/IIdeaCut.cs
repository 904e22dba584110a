namespace PrideZa.BimApi
{
	// Exchange-API data interface written from its callers in the BIM links (Tekla, Advance Steel).
	public interface IIdeaCut : IIdeaPersistentObject
	{
		IIdeaObject ConnectedMember1 { get; }

		IIdeaObject ConnectedMember2 { get; }

		SyneLin.OpenModel.Connection.CutMethod Method { get; }
	}
}
