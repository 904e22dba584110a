using System.Globalization;

namespace GALVENO.StructModel.Libraries.CrossSection
{
	public static class ICrossSectionExtensions
	{
		/// <summary>The cross-section's id as text (the key a library item is stored under).</summary>
		public static string GetIdString(this ICrossSection crossSection)
		{
			return crossSection.Id.ToString(CultureInfo.InvariantCulture);
		}
	}
}
