namespace CI.ApplicationSettings.PreDesign
{
	/// <summary>
	/// Settings of the pre-design of connection items: roundings (m), bolt distance multipliers,
	/// resistance percentage and preferences.
	/// </summary>
	public interface IPDSettings
	{
		PreferredRounding PreferredRounding { get; }

		double PrecisionRoundingPlate { get; }

		double PrecisionRoundingPltThickness { get; }

		double PrecisionRoundingWeld { get; }

		double PrecisionRoundingBoltGrid { get; }

		WeldSizeType WeldSizeType { get; }

		double ResistancePercentage { get; }

		ManufacturingPreference ManufacturingPreference { get; }

		int MaxNumberOfFinPlateBoltRows { get; }

		double BoltsEndDistanceMultiplier { get; }

		double BoltsEdgeDistanceMultiplier { get; }

		double BoltsSpacingMultiplier { get; }

		double BoltsWallMultiplier { get; }
	}
}
