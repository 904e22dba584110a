namespace PrideZa.SharedSettings.Models
{
	/// <summary>
	/// Colour settings of the scenes.
	/// </summary>
	public class Colors
	{
	}
}
