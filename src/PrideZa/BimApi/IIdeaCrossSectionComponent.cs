namespace PrideZa.BimApi
{
	// Exchange-API data interface written from its callers in the BIM links (Tekla, Advance Steel).
	public interface IIdeaCrossSectionComponent
	{
		IIdeaMaterial Material { get; }

		SyneLin.OpenModel.Geometry2D.Region2D Geometry { get; }

		int Phase { get; }
	}
}
