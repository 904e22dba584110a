namespace PrideZa.Plugin
{
	/// <summary>The kind of an item of the host model that an import asks for by id.</summary>
	public enum BIMItemType
	{
		Member,
	}
}
