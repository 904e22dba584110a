namespace PrideZa.Structure.Services.CalculationSettings
{
	/// <summary>
	/// Code settings of the CHN design code.
	/// </summary>
	public interface ICodeSettingsCHN
	{
	}
}
