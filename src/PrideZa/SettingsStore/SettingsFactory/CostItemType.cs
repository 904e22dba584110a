namespace PrideZa.SettingsStore.SettingsFactory
{
	/// <summary>
	/// Kind of item a default unit cost is asked for.
	/// </summary>
	public enum CostItemType
	{
		SteelPart,
		Bolt,
		FilletWeld,
		ButtWeld,
	}
}
