using CI;
using SyneLin.MprlModel;
using System.Collections.Generic;
using System.Linq;

namespace PrideZa.ConnectionParamSet
{
	internal class CrossSectionsSetEN : ICrossSectionsSet
	{
		public IList<string> CrossSectionNamesCHS(IStorage storage)
		{
			// Only the table of the found header matters; the result lists every entry of that
			// table.
			IMprlElementHeader mprlElementHeader = storage.SearchElement(new MprlFilter
			{
				ContainerType = TableContainerType.CRSC,
				CrossSectionTypeFilter = CssType.CHS
			}, "CHS219.1/8.0");
			return storage.GetTable(mprlElementHeader.DatabaseTableUniqueId).Select((IMprlElementHeader x) => x.Name).ToList();
		}

		public IList<string> CrossSectionNamesL(IStorage storage)
		{
			IMprlElementHeader mprlElementHeader = storage.SearchElement(new MprlFilter
			{
				ContainerType = TableContainerType.CRSC,
				CrossSectionTypeFilter = CssType.L
			}, "L20/3");
			return storage.GetTable(mprlElementHeader.DatabaseTableUniqueId).Select((IMprlElementHeader x) => x.Name).ToList();
		}

		public IList<string> CrossSectionNamesU(IStorage storage)
		{
			IMprlElementHeader mprlElementHeader = storage.SearchElement(new MprlFilter
			{
				ContainerType = TableContainerType.CRSC,
				CrossSectionTypeFilter = CssType.U
			}, "UPE80");
			// This first list receives the later tables through AddRange, so it becomes the
			// combined result.
			IList<IMprlElementHeader> table = storage.GetTable(mprlElementHeader.DatabaseTableUniqueId);
			// Each further search uses the same U filter with a different name, reaching a
			// separate table of channel sections.
			IMprlElementHeader mprlElementHeader2 = storage.SearchElement(new MprlFilter
			{
				ContainerType = TableContainerType.CRSC,
				CrossSectionTypeFilter = CssType.U
			}, "UNP80");
			IList<IMprlElementHeader> table2 = storage.GetTable(mprlElementHeader2.DatabaseTableUniqueId);
			IMprlElementHeader mprlElementHeader3 = storage.SearchElement(new MprlFilter
			{
				ContainerType = TableContainerType.CRSC,
				CrossSectionTypeFilter = CssType.U
			}, "U40");
			IList<IMprlElementHeader> table3 = storage.GetTable(mprlElementHeader3.DatabaseTableUniqueId);
			IMprlElementHeader mprlElementHeader4 = storage.SearchElement(new MprlFilter
			{
				ContainerType = TableContainerType.CRSC,
				CrossSectionTypeFilter = CssType.U
			}, "UAP100");
			IList<IMprlElementHeader> table4 = storage.GetTable(mprlElementHeader4.DatabaseTableUniqueId);
			IMprlElementHeader mprlElementHeader5 = storage.SearchElement(new MprlFilter
			{
				ContainerType = TableContainerType.CRSC,
				CrossSectionTypeFilter = CssType.U
			}, "UE100");
			IList<IMprlElementHeader> table5 = storage.GetTable(mprlElementHeader5.DatabaseTableUniqueId);
			// Appending in this order fixes the result order: the first table's names, then the
			// second, third, fourth and fifth. Nothing removes duplicates, so a name present in
			// more than one table appears more than once.
			table.AddRange(table2);
			table.AddRange(table3);
			table.AddRange(table4);
			table.AddRange(table5);
			return table.Select((IMprlElementHeader x) => x.Name).ToList();
		}

		public IList<string> CrossSectionNamesRHS(IStorage storage)
		{
			IMprlElementHeader mprlElementHeader = storage.SearchElement(new MprlFilter
			{
				ContainerType = TableContainerType.CRSC,
				CrossSectionTypeFilter = CssType.RHS
			}, "RHS50/30/2.5");
			IList<IMprlElementHeader> table = storage.GetTable(mprlElementHeader.DatabaseTableUniqueId);
			// Square hollow sections are searched with the SHS filter, yet their names are merged
			// into the RHS result, so callers see both kinds in one list.
			IMprlElementHeader mprlElementHeader2 = storage.SearchElement(new MprlFilter
			{
				ContainerType = TableContainerType.CRSC,
				CrossSectionTypeFilter = CssType.SHS
			}, "SHS40/40/2.5");
			IList<IMprlElementHeader> table2 = storage.GetTable(mprlElementHeader2.DatabaseTableUniqueId);
			table.AddRange(table2);
			return table.Select((IMprlElementHeader x) => x.Name).ToList();
		}

		public IList<string> CrossSectionNamesI(IStorage storage)
		{
			IMprlElementHeader mprlElementHeader = storage.SearchElement(new MprlFilter
			{
				ContainerType = TableContainerType.CRSC,
				CrossSectionTypeFilter = CssType.I
			}, "IPE80");
			IList<IMprlElementHeader> table = storage.GetTable(mprlElementHeader.DatabaseTableUniqueId);
			IMprlElementHeader mprlElementHeader2 = storage.SearchElement(new MprlFilter
			{
				ContainerType = TableContainerType.CRSC,
				CrossSectionTypeFilter = CssType.I
			}, "HEA100");
			IList<IMprlElementHeader> table2 = storage.GetTable(mprlElementHeader2.DatabaseTableUniqueId);
			IMprlElementHeader mprlElementHeader3 = storage.SearchElement(new MprlFilter
			{
				ContainerType = TableContainerType.CRSC,
				CrossSectionTypeFilter = CssType.I
			}, "HEB100");
			IList<IMprlElementHeader> table3 = storage.GetTable(mprlElementHeader3.DatabaseTableUniqueId);
			IMprlElementHeader mprlElementHeader4 = storage.SearchElement(new MprlFilter
			{
				ContainerType = TableContainerType.CRSC,
				CrossSectionTypeFilter = CssType.I
			}, "IPN80");
			IList<IMprlElementHeader> table4 = storage.GetTable(mprlElementHeader4.DatabaseTableUniqueId);
			table.AddRange(table2);
			table.AddRange(table3);
			table.AddRange(table4);
			return table.Select((IMprlElementHeader x) => x.Name).ToList();
		}
	}
}
