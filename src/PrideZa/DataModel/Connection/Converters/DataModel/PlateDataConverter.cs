/*
 * Writes a plate's thickness, wrapped in a PlateMprlData, and its steel material resolved by the
 * provider into the caller's property set under two fixed keys. Nothing is returned; libData
 * itself is changed.
 */
using SyneLin.WsLib;
using PrideZa.DataModel.Connection.Entities;
using SyneLin.WsLibCssService;
using ConModeler.ConnectionPlugIn;

namespace PrideZa.DataModel.Connection.Converters.DataModel
{
    public static class PlateDataConverter
    {
        public static void ConvertToLibData(PlateData plateData, LibItemData libData, IDataContractMaterialProvider materialProvider)
        {
            var metalPlateData = new PlateMprlData
            {
                Thickness = plateData.Thickness,
            };

            libData.WriteObject(151, metalPlateData);
            libData.WriteObject(150, materialProvider.GetSteelMaterial(plateData.Material));
        }
    }
}
