namespace PrideZa.Public
{
	/// <summary>Gives the blob storages of a project; its callers use no member of it.</summary>
	public interface IBlobStorageProvider
	{
	}
}
