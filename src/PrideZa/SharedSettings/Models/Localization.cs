namespace PrideZa.SharedSettings.Models
{
	public class Localization
	{
		/// <summary>
		/// Culture name of the language chosen by the user; null when none is chosen.
		/// </summary>
		public string Language { get; set; }
	}
}
