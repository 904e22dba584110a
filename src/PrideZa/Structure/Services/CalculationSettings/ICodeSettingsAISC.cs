namespace PrideZa.Structure.Services.CalculationSettings
{
	/// <summary>
	/// Code settings of the AISC design code.
	/// </summary>
	public interface ICodeSettingsAISC
	{
	}
}
