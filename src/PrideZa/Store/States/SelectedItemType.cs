namespace PrideZa.Store.States
{
	/// <summary>The kind of item selected in the connection project.</summary>
	public enum SelectedItemType
	{
		Connection,
		Member,
	}
}
