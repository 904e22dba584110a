namespace PrideZa.SharedSettings.Models
{
	/// <summary>
	/// Settings root of the settings every application shares: customization and graphics.
	/// </summary>
	public class GeneralSettings : IRoot
	{
		public Customization Customization { get; set; }

		public Graphics Graphics { get; set; }
	}
}
