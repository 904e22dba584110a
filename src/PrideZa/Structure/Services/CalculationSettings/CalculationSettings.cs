namespace PrideZa.Structure.Services.CalculationSettings
{
	/// <summary>The calculation settings of the member design project.</summary>
	public class CalculationSettings
	{
	}
}
