/*
 * Contract mapping model steel and weld materials to command-data forms; the weld lookup may
 * return null.
 */
using PrideZa.DataModel.Materials.Steel;
using PrideZa.DataModel.Materials.Welding;

namespace PrideZa.DataModel.Connection.Converters;

public interface IDataContractMaterialProvider
{
	ConModeler.ConnectionPlugIn.MatOpCmdProp GetSteelMaterial(MaterialSteel materialSteel);

	SyneLin.WsLibCssService.MaterialMprlData? GetWeldMaterial(MaterialWelding materialWelding);
}
