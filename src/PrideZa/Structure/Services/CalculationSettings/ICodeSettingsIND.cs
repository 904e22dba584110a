namespace PrideZa.Structure.Services.CalculationSettings
{
	/// <summary>
	/// Code settings of the IND design code.
	/// </summary>
	public interface ICodeSettingsIND
	{
	}
}
