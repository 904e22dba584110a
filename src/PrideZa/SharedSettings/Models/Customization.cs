namespace PrideZa.SharedSettings.Models
{
	public class Customization
	{
		public Localization Localization { get; set; }
	}
}
