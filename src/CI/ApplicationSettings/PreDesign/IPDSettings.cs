namespace CI.ApplicationSettings.PreDesign
{
	/// <summary>
	/// Settings of the pre-design of connection items: roundings (m), bolt distance multipliers,
	/// resistance percentage and preferences. Read from the same settings
	/// section (SettingsType.CBDialogParmsOpen) as the automatic design settings.
	/// </summary>
	public interface IPDSettings : IAutoDesignSettings
	{
		PreferredRounding PreferredRounding { get; }

		double PrecisionRoundingPltThickness { get; }

		double PrecisionRoundingWeld { get; }

		WeldSizeType WeldSizeType { get; }

		double ResistancePercentage { get; }

		ManufacturingPreference ManufacturingPreference { get; }

		int MaxNumberOfFinPlateBoltRows { get; }

		double BoltsWallMultiplier { get; }
	}
}
