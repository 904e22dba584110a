using System.Globalization;
using System.Threading;

namespace RstabToIdeaWizard
{
	/// <summary>
	/// Common part of the RSTAB links.
	/// </summary>
	public class RstabToIdeaBase
	{
		/// <summary>
		/// Sets the language of the link's texts (the current thread's UI culture) from the name the
		/// program is given.
		/// </summary>
		public static void SetLanguage(string language)
		{
			Thread.CurrentThread.CurrentUICulture = new CultureInfo(language);
		}
	}
}
