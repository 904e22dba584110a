namespace PrideZa.SMemberStore.States
{
	/// <summary>
	/// The view of the member design app that is shown.
	/// </summary>
	public enum SelectedViewEnum
	{
		Default,
		Design,
		Loads,
	}
}
