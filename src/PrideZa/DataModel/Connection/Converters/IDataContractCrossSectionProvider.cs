/*
 * Contract mapping a model CrossSection to its command-data property form.
 */
using PrideZa.DataModel.CrossSections;

namespace PrideZa.DataModel.Connection.Converters;

public interface IDataContractCrossSectionProvider
{
	ConModeler.ConnectionPlugIn.CssOpCmdProp GetCrossSection(CrossSection crossSection);
}
