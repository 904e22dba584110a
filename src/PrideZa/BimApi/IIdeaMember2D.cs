namespace PrideZa.BimApi
{
	// Exchange-API data interface written from its callers in the BIM links (CSi).
	public interface IIdeaMember2D : IIdeaPersistentObject
	{
	}
}
