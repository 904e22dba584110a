namespace CI.PresenterSetup.Settings
{
	/// <summary>The default palette of a view.</summary>
	public class PaletteSettingItems : IPaletteSettingItems
	{
	}
}
