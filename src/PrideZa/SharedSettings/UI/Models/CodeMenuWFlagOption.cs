using System.Windows.Media;

namespace PrideZa.SharedSettings.UI.Models
{
	/// <summary>
	/// A code menu option shown with the flag of its country.
	/// </summary>
	public class CodeMenuWFlagOption : BaseCodeMenuOption
	{
		public ImageSource FlagResource { get; set; }
	}
}
