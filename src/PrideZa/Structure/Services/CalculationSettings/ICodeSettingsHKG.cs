namespace PrideZa.Structure.Services.CalculationSettings
{
	/// <summary>
	/// Code settings of the HKG design code.
	/// </summary>
	public interface ICodeSettingsHKG
	{
	}
}
