namespace CI.ApplicationSettings
{
	/// <summary>The sections of the application settings (IAppSettings.GetSettings).</summary>
	public enum SettingsType
	{
		LoadExtremes,
		FireDesign,
		SteelFireDesign = FireDesign,
		ConcreteFireDesign,
		CostSettings,
		CBDialogParmsOpen,
	}
}
