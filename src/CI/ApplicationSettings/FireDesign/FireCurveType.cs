namespace CI.ApplicationSettings.FireDesign
{
	/// <summary>
	/// The nominal temperature-time curve of the fire.
	/// </summary>
	public enum FireCurveType
	{
		CurveEuropeanStandard,
		CurveEuropeanExternal,
		CurveEuropeanHydrocarbon,
		CurveAmerican,
		Smouldering,
	}
}
