namespace PrideZa.Structure.Services.CalculationSettings
{
	/// <summary>
	/// Code settings of the CISC design code.
	/// </summary>
	public interface ICodeSettingsCISC
	{
	}
}
