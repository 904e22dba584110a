namespace CI.ApplicationSettings.PreDesign
{
	/// <summary>
	/// Settings of the automatic design of connection items (SettingsType.CBDialogParmsOpen):
	/// roundings (m) and bolt distance multipliers.
	/// </summary>
	public interface IAutoDesignSettings
	{
		double PrecisionRoundingPlate { get; }

		double PrecisionRoundingBoltGrid { get; }

		double BoltsEndDistanceMultiplier { get; }

		double BoltsEdgeDistanceMultiplier { get; }

		double BoltsSpacingMultiplier { get; }
	}
}
