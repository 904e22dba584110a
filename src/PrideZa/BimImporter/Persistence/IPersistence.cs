namespace PrideZa.BimImporter.Persistence
{
	/// <summary>
	/// Store of the data a BIM link keeps between imports.
	/// </summary>
	public interface IPersistence
	{
	}
}
