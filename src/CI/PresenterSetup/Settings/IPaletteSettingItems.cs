namespace CI.PresenterSetup.Settings
{
	/// <summary>The palette the presenters of one view draw with.</summary>
	public interface IPaletteSettingItems
	{
	}
}
