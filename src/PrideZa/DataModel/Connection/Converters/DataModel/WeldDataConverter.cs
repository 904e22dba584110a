/*
 * Converts a weld into a WeldDataCmdProp, resolving its material through the provider and
 * combining its weld type with an intermittent flag. It can also write that object straight into a
 * property set. The flag comes from the runtime type: only IntermittentWeldData instances set it.
 */
using WeldData = PrideZa.DataModel.Materials.Welding.WeldData;
using SyneLin.WsLib;
using PrideZa.DataModel.Connection.Entities;
using PrideZa.DataModel.Materials.Welding;
using SyneLin.Connections.Data;
using ConModeler.ConnectionPlugIn;
using CommonEnums = PrideZa.DataModel.Common.Enums;

namespace PrideZa.DataModel.Connection.Converters.DataModel
{
    public static class WeldDataConverter
    {
        public static void ConvertToLibData(WeldData weldData, LibItemData libData, IDataContractMaterialProvider materialProvider)
        {
            // Create WeldDataCmdProp directly and write it using WriteObject
            var weldDataCmd = ConvertToObject(weldData, materialProvider);
            libData.WriteObject(105, weldDataCmd);
        }
        
        /// <summary>
        /// Size is copied unchanged; only the material and the type are translated.
        /// </summary>
        public static WeldDataCmdProp ConvertToObject(WeldData weldData, IDataContractMaterialProvider materialProvider)
        {
            return new WeldDataCmdProp
            {
                Material = materialProvider.GetWeldMaterial(weldData.Material),
                Size = weldData.Size,
                WeldType = ConvertCombinedWeldType(weldData.Type, weldData is IntermittentWeldData),
            };
        }

        private static WeldTypeCode ConvertCombinedWeldType(CommonEnums.WeldType weldType, bool intermittent)
        {
            // The intermittent flag is ORed onto the base code. For example, an intermittent
            // fillet weld becomes FilletWeld | Intermittent.
            var result = ConvertWeldType(weldType);

            if (intermittent)
                result |= WeldTypeCode.Intermittent;

            return result;
        }

        private static WeldTypeCode ConvertWeldType(CommonEnums.WeldType weldType)
        {
            // Each listed weld type maps to one code; a value not listed throws
            // SwitchExpressionException because the switch has no fallback arm.
            return weldType switch
            {
                CommonEnums.WeldType.Butt => WeldTypeCode.ButtWeld,
                CommonEnums.WeldType.Fillet => WeldTypeCode.FilletWeld,
                CommonEnums.WeldType.PartialPenetration => WeldTypeCode.PartPenetrWeld,
                CommonEnums.WeldType.DoubleFilletOrPartialPenetration => WeldTypeCode.DblFilletWeld,
                CommonEnums.WeldType.Encap => WeldTypeCode.EncapWeld,
                CommonEnums.WeldType.Unspecified => WeldTypeCode.UnspecWeld,
            };
        }
    }
}
