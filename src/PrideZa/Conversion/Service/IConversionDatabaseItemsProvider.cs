namespace PrideZa.Conversion.Service
{
	using System.Collections.Generic;
	using SyneLin.OpenModel;

	/// <summary>
	/// Supplies the items a conversion table may map to (cross-sections and materials of the
	/// library) and the stored regular-expression conversions, for a country.
	/// </summary>
	public interface IConversionDatabaseItemsProvider
	{
		List<LibraryItem> GetCssInMPRL(CountryCode countryCode);

		List<LibraryItem> GetMaterialsInMPRL(CountryCode countryCode);

		List<PersistentConversion> GetRegexConversions(CountryCode countryCode);
	}
}
