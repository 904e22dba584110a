namespace PrideZa.Plugin
{
	/// <summary>
	/// Which items of the host model an import asks for.
	/// </summary>
	public enum RequestedItemsType
	{
		Complete,
		Selected,
		Interactive,
		Visible,
		Connection,
		Connections,
		SingleConnection,
		BulkConnection,
		SubStrucure,
	}
}
