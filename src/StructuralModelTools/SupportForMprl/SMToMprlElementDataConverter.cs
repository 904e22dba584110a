/*
 * Builds MprlElementData records from welding materials of four national variants. Each private
 * method creates an empty record and has ConvertAsWeldingMaterial fill the common welding fields,
 * passing an integer cast as the country code. It then appends property descriptors: a "Steel
 * Grade" entry holding the text of MaterialType value 32, a FabricationYield double, and for three
 * of the variants one or two extra variant-specific entries. Each descriptor records its value
 * type as a full type-name string. The methods share no state, and each call returns a new record.
 */
using GALVENO.StructModel.Libraries.Material;
using SyneLin.MprlModel.DataContract;
using System;
using System.Linq;

namespace StructuralModelTools.SupportForMprl
{
    /// <summary>
    /// Converter from SMElement to MprlElementData.
    /// </summary>
    public static partial class SMToMprlElementDataConverter
    {
        /// <summary>
        /// Appends four descriptors in this order: Steel Grade, FabricationYield,
        /// ControlOfSupplyMagazine, then ResistanceFactorsDataSource.
        /// </summary>
        private static MprlElementData ConvertWeldMatRUS(IWeldingMaterialRUS weldMatRUS)
        {
            MprlElementData mprlElementData = new MprlElementData();
            // Country code 11 is passed here, before any descriptor is added, so the common
            // welding fields are set first.
            mprlElementData.ConvertAsWeldingMaterial(weldMatRUS, (CI.CountryCode)11);

            // Steel Grade
            var properties = mprlElementData.GetProperties();
            var item = new PropertyDescriptor();
            item.Description = "Steel Grade";
            // The stored grade is the enum's ToString text: the member name if 32 is defined in
            // MaterialType, otherwise the digits "32". The same value is used in every converter,
            // whatever the input material.
            SyneLin.MprlModel.MaterialType materialType = (SyneLin.MprlModel.MaterialType)32;
            item.Value = materialType.ToString();
            // ValueType holds the full type name, so this is "System.String" and not "string".
            // Anything that reads the record back must compare against that form.
            item.ValueType = typeof(string).ToString();
            properties.Add(item);

            // FabricationYield
            properties = mprlElementData.GetProperties();
            item = new PropertyDescriptor();
            item.Description = "FabricationYield";
            // Value is stored as object, so the double is boxed. Its ValueType string is
            // "System.Double".
            item.Value = weldMatRUS.FabricationYield;
            item.ValueType = typeof(double).ToString();
            properties.Add(item);

            // ControlOfSupplyMagazine
            properties = mprlElementData.GetProperties();
            item = new PropertyDescriptor();
            item.Description = "ControlOfSupplyMagazine";
            item.Value = weldMatRUS.ControlOfSupplyMagazine;
            // typeof(bool).ToString() gives "System.Boolean".
            item.ValueType = typeof(bool).ToString();
            properties.Add(item);

            // ResistanceFactorsDataSource
            properties = mprlElementData.GetProperties();
            item = new PropertyDescriptor();
            // Unlike the other keys, this description is a fixed non-English literal rather than
            // the property name. A lookup by description must match this exact text.
            item.Description = "Применение коэффициентов условий работы сварного соединения согласно СНиП";
            item.Value = weldMatRUS.ResistanceFactorsDataSource;
            item.ValueType = typeof(string).ToString();
            properties.Add(item);

            return mprlElementData;
        }

        /// <summary>
        /// Same layout as the other converters with country code 12; the hole-filling description
        /// comes from Resource, so its stored text follows the resource string.
        /// </summary>
        private static MprlElementData ConvertWeldMatCHN(IWeldingMaterialCHN weldMatCHN)
        {
            MprlElementData mprlElementData = new MprlElementData();
            // The CHN variant passes country code 12 and adds one extra descriptor after the
            // shared pair.
            mprlElementData.ConvertAsWeldingMaterial(weldMatCHN, (CI.CountryCode)12);

            // Steel Grade
            var properties = mprlElementData.GetProperties();
            var item = new PropertyDescriptor();
            item.Description = "Steel Grade";
            SyneLin.MprlModel.MaterialType materialType = (SyneLin.MprlModel.MaterialType)32;
            item.Value = materialType.ToString();
            item.ValueType = typeof(string).ToString();
            properties.Add(item);

            // FabricationYield
            properties = mprlElementData.GetProperties();
            item = new PropertyDescriptor();
            item.Description = "FabricationYield";
            item.Value = weldMatCHN.FabricationYield;
            item.ValueType = typeof(double).ToString();
            properties.Add(item);

            // HoleFilling
            properties = mprlElementData.GetProperties();
            item = new PropertyDescriptor();
            item.Description = Resource.WELD_MATERIAL_CHN_HOLE_FILLING;
            item.Value = weldMatCHN.HoleFilling;
            item.ValueType = typeof(string).ToString();
            properties.Add(item);

            return mprlElementData;
        }

        /// <summary>
        /// Country code 13. Adds one extra boolean descriptor after the shared Steel Grade and
        /// FabricationYield entries, with its description taken from Resource.
        /// </summary>
        private static MprlElementData ConvertWeldMatHKG(IWeldingMaterialHKG weldMatHKG)
        {
            MprlElementData mprlElementData = new MprlElementData();
            mprlElementData.ConvertAsWeldingMaterial(weldMatHKG, (CI.CountryCode)13);

            // Steel Grade
            var properties = mprlElementData.GetProperties();
            var item = new PropertyDescriptor();
            item.Description = "Steel Grade";
            SyneLin.MprlModel.MaterialType materialType = (SyneLin.MprlModel.MaterialType)32;
            item.Value = materialType.ToString();
            item.ValueType = typeof(string).ToString();
            properties.Add(item);

            // FabricationYield
            properties = mprlElementData.GetProperties();
            item = new PropertyDescriptor();
            item.Description = "FabricationYield";
            item.Value = weldMatHKG.FabricationYield;
            item.ValueType = typeof(double).ToString();
            properties.Add(item);

            // UseBSLongWeldedPlateConnectorsFormula2_71
            properties = mprlElementData.GetProperties();
            item = new PropertyDescriptor();
            // Because the description comes from Resource, the stored text follows whatever that
            // resource string holds.
            item.Description = Resource.WELD_MATERIAL_HKG_USEBSLONGWELDEDPLATECONNECTORSFORMULA271;
            item.Value = weldMatHKG.UseBSLongWeldedPlateConnectorsFormula2_7_1;
            item.ValueType = typeof(bool).ToString();
            properties.Add(item);

            return mprlElementData;
        }

        /// <summary>
        /// Country code 5. Only the shared Steel Grade and FabricationYield descriptors are
        /// appended, so this record has no variant-specific entry.
        /// </summary>
        private static MprlElementData ConvertWeldMatIS(IWeldingMaterialIS weldMatIS)
        {
            MprlElementData mprlElementData = new MprlElementData();
            mprlElementData.ConvertAsWeldingMaterial(weldMatIS, (CI.CountryCode)5);

            // Steel Grade
            var properties = mprlElementData.GetProperties();
            var item = new PropertyDescriptor();
            item.Description = "Steel Grade";
            SyneLin.MprlModel.MaterialType materialType = (SyneLin.MprlModel.MaterialType)32;
            item.Value = materialType.ToString();
            item.ValueType = typeof(string).ToString();
            properties.Add(item);

            // FabricationYield
            properties = mprlElementData.GetProperties();
            item = new PropertyDescriptor();
            item.Description = "FabricationYield";
            item.Value = weldMatIS.FabricationYield;
            item.ValueType = typeof(double).ToString();
            properties.Add(item);

            // A new record is returned on each call, and nothing is cached between conversions.
            return mprlElementData;
        }
    }
}
