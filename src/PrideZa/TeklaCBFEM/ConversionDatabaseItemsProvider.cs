/*
 * Supplies library items for conversion. Materials are read from the Tekla catalog, giving one
 * item per distinct material name, while the cross-section and regex conversion lookups return
 * empty lists.
 */
namespace PrideZa.TeklaCBFEM
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using SyneLin.OpenModel;
    using PrideZa.Conversion.Service;
    using PrideZa.Plugin;
    using global::Tekla.Structures.Catalogs;

    public class ConversionDatabaseItemsProvider : IConversionDatabaseItemsProvider
    {
        public List<LibraryItem> GetCssInMPRL(CountryCode countryCode)
		{
			return new List<LibraryItem>();
		}

		public List<LibraryItem> GetMaterialsInMPRL(CountryCode countryCode)
		{
			List<LibraryItem> commp = new List<LibraryItem>();
			CatalogHandler catalogHandler = new CatalogHandler();
			// If the catalog connection is not available, nothing is read and an empty list is
			// returned.
			if (catalogHandler.GetConnectionStatus())
			{
				MaterialItemEnumerator itemEnumerator = catalogHandler.GetMaterialItems();
				while (itemEnumerator.MoveNext())
				{
					MaterialItem current = itemEnumerator.Current;
					// Every item gets the same ItemGuid and uses the material name as both Label
					// and Value, so only Value tells items apart.
					var cii = new LibraryItem()
                    {
                        ItemGuid = "T_INT",
                        ItemLabel = "",
                        Label = current.MaterialName,
                        Value = current.MaterialName

                    };
					// Names are compared by Value, so a material name listed several times yields one
					// item, and the first occurrence is kept.
					if (!commp.Contains(cii) && !commp.Exists(item => string.Equals(item.Value, cii.Value)))
					{
						commp.Add(cii);
					}
				}
			}
			// Items keep the order in which the catalog enumerator produced them.
			return commp;
		}

		public List<PersistentConversion> GetRegexConversions(CountryCode countryCode)
		{
			return new List<PersistentConversion>();
		}
	}
}
