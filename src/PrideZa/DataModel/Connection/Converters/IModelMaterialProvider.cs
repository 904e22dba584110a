/*
 * Contract resolving command-data steel and weld materials to model materials; the weld lookup may
 * return null.
 */
using PrideZa.DataModel.Materials.Steel;
using PrideZa.DataModel.Materials.Welding;

namespace PrideZa.DataModel.Connection.Converters;

public interface IModelMaterialProvider
{
	MaterialSteel GetSteelMaterial(ConModeler.ConnectionPlugIn.MatOpCmdProp matOpCmd);

	MaterialWelding? GetWeldMaterial(SyneLin.WsLibCssService.MaterialMprlData matOpCmd);
}
