namespace PrideZa.Structure.Services.CalculationSettings
{
	/// <summary>
	/// Code settings of the AS design code.
	/// </summary>
	public interface ICodeSettingsAS
	{
	}
}
