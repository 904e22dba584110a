namespace PrideZa.ConnectionBasicTypes.SharedSettings.Models
{
	/// <summary>
	/// The colours of the report's pictures: full colour or grey scale.
	/// </summary>
	public enum ColoursType
	{
		Full,
		GrayScale,
	}
}
