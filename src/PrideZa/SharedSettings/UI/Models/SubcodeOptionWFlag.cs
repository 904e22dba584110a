using System.Windows.Media;

namespace PrideZa.SharedSettings.UI.Models
{
	/// <summary>
	/// A sub-code option shown with the flag of its country.
	/// </summary>
	public class SubcodeOptionWFlag : BaseSubcodeOption
	{
		public ImageSource FlagResource { get; set; }
	}
}
