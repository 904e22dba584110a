using SyneLin.WsBase.Settings;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>Reads the display preferences of the scenes.</summary>
	public static class ScreenReader
	{
		/// <summary>The steel palette saved by the user, else the default one, else the built-in colours.</summary>
		public static PaletteSettingData GetPaletteSettingData()
		{
			return SharedSettingsDataManager.LoadSteelPalette() ?? SharedSettingsDataManager.DefaultSteelPalette() ?? new PaletteSettingData();
		}
	}
}
