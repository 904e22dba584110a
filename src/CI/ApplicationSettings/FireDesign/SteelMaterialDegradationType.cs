namespace CI.ApplicationSettings.FireDesign
{
	/// <summary>
	/// The code whose reduction of steel properties at elevated temperature a fire check takes.
	/// </summary>
	public enum SteelMaterialDegradationType
	{
		Eurocode,
		Aisc,
		Cisc,
		IDEASteelMaterialDegradationCurve,
		NonLinearMatDegradationCurve,
		None,
		Simplified,
		Advanced,
	}
}
