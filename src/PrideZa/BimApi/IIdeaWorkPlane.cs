namespace PrideZa.BimApi
{
	// Exchange-API data interface written from its callers in the BIM links (Tekla, Advance Steel).
	public interface IIdeaWorkPlane : IIdeaObject
	{
		IIdeaNode Origin { get; }

		IdeaVector3D Normal { get; }
	}
}
