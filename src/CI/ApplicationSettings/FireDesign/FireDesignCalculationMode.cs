namespace CI.ApplicationSettings.FireDesign
{
	/// <summary>
	/// How a connection is checked for fire: by the full fire resistance analysis or by the
	/// shortened five-minute method.
	/// </summary>
	public enum FireDesignCalculationMode
	{
		FullFireResistanceAnalysis,
		FiveMinutes,
	}
}
