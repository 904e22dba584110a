namespace PrideZa.BimApi
{
	// Exchange-API data interface written from its callers in the BIM links (Advance Steel).
	public interface IIdeaConcreteBlock : IIdeaObject
	{
		IIdeaMaterial Material { get; }
		double WidthX { get; }
		double WidthY { get; }
		double Height { get; }
	}
}
