namespace PrideZa.ConnectionBasicTypes.SharedSettings.Models
{
	/// <summary>
	/// Default materials of a new item.
	/// </summary>
	public class MaterialDefaults
	{
	}
}
