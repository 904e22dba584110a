/*
 * Reads the plate material through the material provider, and the plate thickness from the profile
 * object at slot 151 of the record the operation converter passes in.
 */
namespace PrideZa.DataModel.Connection.Converters.DataContract
{
    public static class PlateDataConverter
    {
        public static Entities.PlateData ConvertFromLibData(SyneLin.WsLib.LibItemData libData, IModelMaterialProvider materialProvider)
        {
            return new Entities.PlateData()
            {
                Material = materialProvider.GetSteelMaterial(libData.ReadObject<ConModeler.ConnectionPlugIn.MatOpCmdProp>(150)),
                Thickness = libData.ReadObject<SyneLin.WsLibCssService.PlateMprlData>(151).Thickness
            };
        }
    }
}
