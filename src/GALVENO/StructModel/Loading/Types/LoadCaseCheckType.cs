namespace GALVENO.StructModel.Loading.Types
{
	/// <summary>
	/// The kind of load a load case stands for in a check.
	/// </summary>
	public enum LoadCaseCheckType
	{
		LiveLoad,
		WindLoad,
		SnowLoad,
		NotionalLoad,
		TemperatureLoad,
	}
}
