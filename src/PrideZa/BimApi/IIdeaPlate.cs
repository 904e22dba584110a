namespace PrideZa.BimApi
{
	// Exchange-API data interface written from its callers in the BIM links (Tekla, Advance Steel).
	public interface IIdeaPlate : IIdeaPersistentObject, IIdeaObjectConnectable
	{
		double Thickness { get; }

		IIdeaMaterial Material { get; }

		IIdeaNode Origin { get; }

		SyneLin.OpenModel.Geometry3D.CoordSystem LocalCoordinateSystem { get; }

		SyneLin.OpenModel.Geometry2D.Region2D Geometry { get; }
	}
}
