/*
 * Supplies, for the AISC design code, the lists of cross-section names offered for five section
 * shapes, read from a storage the caller passes in. Each method searches the CRSC container with a
 * shape filter for one known section name. It then takes the database table that header belongs to
 * and returns the names of every entry in that table. The storage is only read, and no state is
 * kept between calls.
 */
using SyneLin.MprlModel;
using System.Collections.Generic;
using System.Linq;

namespace PrideZa.ConnectionParamSet
{
	internal class CrossSectionsSetAisc : ICrossSectionsSet
	{
		public IList<string> CrossSectionNamesCHS(IStorage storage)
		{
			// The searched name serves only to locate its table; the result is that whole table,
			// not just the matching entry.
			IMprlElementHeader mprlElementHeader = storage.SearchElement(new MprlFilter
			{
				ContainerType = TableContainerType.CRSC,
				CrossSectionTypeFilter = CssType.CHS
			}, "PIPE(Imp)6STD");
			// Names keep the order in which GetTable yields them, and a new list is built on each
			// call.
			return storage.GetTable(mprlElementHeader.DatabaseTableUniqueId).Select((IMprlElementHeader x) => x.Name).ToList();
		}

		public IList<string> CrossSectionNamesL(IStorage storage)
		{
			IMprlElementHeader mprlElementHeader = storage.SearchElement(new MprlFilter
			{
				ContainerType = TableContainerType.CRSC,
				CrossSectionTypeFilter = CssType.L
			}, "L(Imp)4X4X5/16");
			return storage.GetTable(mprlElementHeader.DatabaseTableUniqueId).Select((IMprlElementHeader x) => x.Name).ToList();
		}

		public IList<string> CrossSectionNamesU(IStorage storage)
		{
			IMprlElementHeader mprlElementHeader = storage.SearchElement(new MprlFilter
			{
				ContainerType = TableContainerType.CRSC,
				CrossSectionTypeFilter = CssType.U
			}, "C(Imp)10X20");
			return storage.GetTable(mprlElementHeader.DatabaseTableUniqueId).Select((IMprlElementHeader x) => x.Name).ToList();
		}

		public IList<string> CrossSectionNamesRHS(IStorage storage)
		{
			IMprlElementHeader mprlElementHeader = storage.SearchElement(new MprlFilter
			{
				ContainerType = TableContainerType.CRSC,
				CrossSectionTypeFilter = CssType.RHS
			}, "HSS(Imp)5X3X1/4");
			return storage.GetTable(mprlElementHeader.DatabaseTableUniqueId).Select((IMprlElementHeader x) => x.Name).ToList();
		}

		public IList<string> CrossSectionNamesI(IStorage storage)
		{
			IMprlElementHeader mprlElementHeader = storage.SearchElement(new MprlFilter
			{
				ContainerType = TableContainerType.CRSC,
				CrossSectionTypeFilter = CssType.I
			}, "W14X38");
			return storage.GetTable(mprlElementHeader.DatabaseTableUniqueId).Select((IMprlElementHeader x) => x.Name).ToList();
		}
	}
}
