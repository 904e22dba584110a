/*
 * Contract resolving a cross-section command property to a model CrossSection, or null.
 */
using PrideZa.DataModel.CrossSections;

namespace PrideZa.DataModel.Connection.Converters;

public interface IModelCrossSectionProvider
{
	CrossSection? GetCrossSection(ConModeler.ConnectionPlugIn.CssOpCmdProp cssOpCmdProp);
}
